/*
 * Draws a car picker with Next and Prev buttons and a buy button, keeping the chosen index in
 * Count. Each GUI pass reads the saved balance and moves Count on a click. It then activates the
 * one vehicle object for Count and writes Count under the Car key. For any nonzero Count it also
 * sets a price and shows the car as locked. The buy button takes the price from score and saves
 * the rest under ScorePrefs when the balance is high enough. Start resets Count to 0, so the first
 * car shows first.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleProperties : MonoBehaviour
{
    public GameObject vehicle0;

    public GameObject vehicle1;

    public GameObject vehicle2;

    public GameObject vehicle3;

    public GameObject vehicle4;

    public bool car0;

    public bool car1;

    public bool car2;

    public bool car3;

    public bool car4;

    public bool VehicleSelectionScreen;

    public bool worldSelectionScreen;

    public bool LevelSelectionScreen;

    public bool MainScreen;

    public Texture2D Prev;

    public Texture2D Next;

    public Texture2D Play;

    public Texture2D SelectCar;

    public Texture2D SelectEnvo;

    public Texture2D SelectLevel;

    public Texture2D SelectedCarButton;

    public Texture2D Red;

    public Texture2D Green;

    /// <summary>
    /// Index of the shown car: 0, 1 and 2 pick vehicle0 to vehicle2, -1 picks vehicle3 and -2 picks
    /// vehicle4. The buttons never move it past 2 or -2.
    /// </summary>
    public int Count;

    public int worldNo;

    public GUIStyle labels;

    public int score;

    public int price;

    public bool locked;

    public VehicleProperties()
    {
    }

    public virtual void Start()
    {
        Count = 0;
        worldSelectionScreen = true;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        labels.normal.textColor = Color.red;
        labels.fontStyle = FontStyle.Bold;
        labels.fontSize = 24;
        // The saved balance is read and shown when it is not 0.
        if (PlayerPrefs.GetInt("ScorePrefs") != 0)
        {
            score = PlayerPrefs.GetInt("ScorePrefs");
            // When the saved value is 0, this block is skipped, score keeps its previous value and
            // no balance label is drawn.
            GUI.Label(new Rect(10f, 10f, 200f, 30f), "Dollers are : " + score, labels);
        }
        // The rect works out to x at 0.75 of screen width and y at 0.45 of height, with width 0.2
        // and height 0.15 of screen height. On 1920 by 1080 that is 1440, 486, 216 by 162.
        if (GUI.Button(new Rect(Screen.width * 1.05f - Screen.width * 0.3f, Screen.height * 0.25f - Screen.height * -0.2f, Screen.height * 0.1f * 2, Screen.height * 0.15f), Next))
        {
            // At 2 a click only logs, so Count stays on the highest index.
            if (Count == 2)
            {
                Count = 2;
                print("no more cars");
            }
            else
            {
                Count++;
            }
        }
        // Same size and height as Next but at 0.15 of width, which is 288 on a 1920-wide screen.
        // At -2 a click only logs.
        if (GUI.Button(new Rect(Screen.width * 0.45f - Screen.width * 0.3f, Screen.height * 0.25f - Screen.height * -0.2f, Screen.height * 0.1f * 2, Screen.height * 0.15f), Prev))
        {
            if (Count == -2)
            {
                Count = -2;
                print("no more cars");
            }
            else
            {
                Count--;
            }
        }
        // These blocks run on every GUI pass, not just on clicks, so the active vehicle and the
        // Car key are rewritten each time while Count holds.
        if (Count == 0)
        {
            car0 = true;
            car1 = false;
            car2 = false;
            car3 = false;
            car4 = false;
            vehicle0.SetActive(true);
            vehicle1.SetActive(false);
            vehicle2.SetActive(false);
            vehicle3.SetActive(false);
            vehicle4.SetActive(false);
            PlayerPrefs.SetInt("Car", 0);
            print("0 select");
        }
        if (Count == 1)
        {
            // Prices grow with distance from 0: 300 and 400 for 1 and 2, 500 and 600 for -1 and
            // -2.
            price = 300;
            car0 = false;
            car1 = true;
            car2 = false;
            car3 = false;
            car4 = false;
            vehicle0.SetActive(false);
            vehicle1.SetActive(true);
            vehicle2.SetActive(false);
            vehicle3.SetActive(false);
            vehicle4.SetActive(false);
            PlayerPrefs.SetInt("Car", 1);
            print("1 select");
            print("Price of this car is" + price);
            GUI.Label(new Rect(10f, 60f, 200f, 30f), "Price : " + price.ToString() + "$", labels);
            GUI.Label(new Rect(10f, 100f, 200f, 30f), "Locked", labels);
            // locked is set true on every pass for this car, so an unlock from the buy button
            // lasts only for the pass in which it was clicked.
            locked = true;
        }
        if (Count == 2)
        {
            price = 400;
            car0 = false;
            car1 = false;
            car2 = true;
            car3 = false;
            car4 = false;
            vehicle0.SetActive(false);
            vehicle1.SetActive(false);
            vehicle2.SetActive(true);
            vehicle3.SetActive(false);
            vehicle4.SetActive(false);
            PlayerPrefs.SetInt("Car", 2);
            print("2 select");
            print("Price of this car is" + price);
            GUI.Label(new Rect(10f, 60f, 200f, 30f), "Price : " + price.ToString() + "$", labels);
            GUI.Label(new Rect(10f, 100f, 200f, 30f), "Locked", labels);
            locked = true;
        }
        if (Count == -1)
        {
            price = 500;
            car0 = false;
            car1 = false;
            car2 = false;
            car3 = true;
            car4 = false;
            vehicle0.SetActive(false);
            vehicle1.SetActive(false);
            vehicle2.SetActive(false);
            vehicle3.SetActive(true);
            vehicle4.SetActive(false);
            PlayerPrefs.SetInt("Car", -1);
            print("-1 select");
            print("Price of this car is" + price);
            GUI.Label(new Rect(10f, 60f, 200f, 30f), "Price : " + price.ToString() + "$", labels);
            GUI.Label(new Rect(10f, 100f, 200f, 30f), "Locked", labels);
            locked = true;
        }
        if (Count == -2)
        {
            price = 600;
            car0 = false;
            car1 = false;
            car2 = false;
            car3 = false;
            car4 = true;
            vehicle0.SetActive(false);
            vehicle1.SetActive(false);
            vehicle2.SetActive(false);
            vehicle3.SetActive(false);
            vehicle4.SetActive(true);
            PlayerPrefs.SetInt("Car", -2);
            print("-2 select");
            print("Price of this car is" + price);
            GUI.Label(new Rect(10f, 60f, 200f, 30f), "Price : " + price.ToString() + "$", labels);
            GUI.Label(new Rect(10f, 100f, 200f, 30f), "Locked", labels);
            locked = true;
        }
        // The buy button sits at 0.75 of width and 0.75 of height and is 0.1 of height tall. Count
        // 0 has no branch below, so clicking on the first car does nothing.
        if (GUI.Button(new Rect(Screen.width * 1.05f - Screen.width * 0.3f, Screen.height * 0.55f - Screen.height * -0.2f, Screen.height * 0.1f * 2, Screen.height * 0.1f), SelectedCarButton))
        {
            if (Count == 1)
            {
                // Both checks are false when score equals price, leaving locked true. With 350 and
                // price 300 the purchase goes through and 50 remains.
                if (score < price)
                    print(" not enough money");
                if (price < score)
                {
                    locked = false;
                    score -= price;
                    print("You have now" + score);
                    // What is left is saved, for example 500 - 300 = 200.
                    PlayerPrefs.SetInt("ScorePrefs", score);
                }
                // Lock or Unlock is drawn only in the pass where the click happens, so the label
                // appears for a single frame.
                if (locked)
                {
                    print("lock");
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Lock", labels);
                }
                else
                {
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Unlock", labels);
                    print("unlock");
                    // This reads CarNo, a key this class never writes. GetInt gives 0 when the key
                    // is unset.
                    print("u select " + PlayerPrefs.GetInt("CarNo"));
                }
            }
            if (Count == 2)
            {
                if (score < price)
                    print(" not enough money");
                if (price < score)
                {
                    locked = false;
                    score -= price;
                    print("You have now" + score);
                    PlayerPrefs.SetInt("ScorePrefs", score);
                }
                if (locked)
                {
                    print("lock");
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Lock", labels);
                }
                else
                {
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Unlock", labels);
                    print("unlock");
                    print("u select " + PlayerPrefs.GetInt("CarNo"));
                }
            }
            if (Count == -1)
            {
                if (score < price)
                    print(" not enough money");
                if (price < score)
                {
                    locked = false;
                    score -= price;
                    print("You have now" + score);
                    PlayerPrefs.SetInt("ScorePrefs", score);
                }
                if (locked)
                {
                    print("lock");
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Lock", labels);
                }
                else
                {
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Unlock", labels);
                    print("unlock");
                    print("u select " + PlayerPrefs.GetInt("CarNo"));
                }
            }
            if (Count == -2)
            {
                if (score < price)
                    print(" not enough money");
                // Here an equal balance is enough: with 600 and price 600 the car unlocks and 0 is
                // saved.
                if (price <= score)
                {
                    locked = false;
                    score -= price;
                    print("You have now" + score);
                    PlayerPrefs.SetInt("ScorePrefs", score);
                }
                if (locked)
                {
                    print("lock");
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Lock", labels);
                }
                else
                {
                    GUI.Label(new Rect(10f, 50f, 50f, 20f), "Unlock", labels);
                    print("unlock");
                    print("u select " + PlayerPrefs.GetInt("CarNo"));
                }
            }
        }
    }
}
