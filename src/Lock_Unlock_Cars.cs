/*
 * Runs a car-selection screen: left and right arrow buttons move a position counter between -2 and
 * 2, and each OnGUI pass shows the matching car, its price, and Select and Buy buttons. Points are
 * cached from PlayerPrefs in Start and written back after each purchase. Ownership, the chosen car
 * and a not-enough-points flag are kept in PlayerPrefs keys, which the Select button reads before
 * loading a level.
 */
using UnityEngine;

[System.Serializable] 
public class Lock_Unlock_Cars : MonoBehaviour {
	public GameObject[] cars;
	public int[] price;
	public int lenght;
	public GUIStyle SelectBtn, BuyBtn;
	public GUIStyle btnTextureR, btnTextureL;
	/// <summary>
	/// count is the carousel position, from -2 to 2; score is the cached copy of the stored points
	/// that purchases subtract from.
	/// </summary>
	public int count, score;
	public int i;
	public bool locked = false;
	public bool purchaseBool;
	public GUIStyle labels;


	public void Start(){
		labels.normal.textColor = Color.red;
		labels.fontStyle = FontStyle.Bold;
		labels.fontSize =24;
		
		locked =false;
		// score is read only here, so later changes to ScorePrefs made elsewhere are not seen
		// until this component starts again.
		score=PlayerPrefs.GetInt("ScorePrefs");
		lenght=cars.Length;
		
		for (i=0; i<lenght; i++){Debug.Log(cars[i]);}

		Debug.Log("Total Cars"+lenght.ToString());
		
		lenght = price.Length;
		for (i=0; i<lenght; i++){Debug.Log(price[i]);}
		Debug.Log("Total Prices"+lenght.ToString());
		
		// Resetting the flag stops the not-enough-points message from showing as soon as the
		// screen opens.
		PlayerPrefs.SetInt("NOT_ENOUGH",0);
	}
	
	public void Update(){
	}
		
		

	public void OnGUI() {
	if(GUI.Button(new Rect(10, Screen.height/2, 50, 50), "", btnTextureL))
	    {
		
	      // The left arrow stops at -2; the right arrow below stops at 2, so count stays within
	      // the five handled positions.
	      if(count==-2)
		  {
		   count = -2;
		   print("no more cars");
		  }
		  else{
		  
		  count = count-1;
		  }
		  
		locked=false;
		PlayerPrefs.SetInt("NOT_ENOUGH",0);

		  if(PlayerPrefs.GetInt("NOT_ENOUGH")==0){
	     GUI.Label(new Rect(Screen.width-350, 50, 200, 20), "",labels);
		 }
	    }
	  
	  if(GUI.Button(new Rect(Screen.width-60, Screen.height/2, 50, 50), "",btnTextureR))
	    {
		 
		 if(count==2)
		  {
		   count = 2;
		   print("no more cars");
		  }
		  else{
		  
		  count = count + 1;
	      }
	      
		locked=false;
		PlayerPrefs.SetInt("NOT_ENOUGH",0);

		if(PlayerPrefs.GetInt("NOT_ENOUGH")==0){
	     GUI.Label(new Rect(Screen.width-350, 50, 200, 20), "",labels);
		 }
		 
	     }
		
		GUI.Label(new Rect(10, 50, 200, 20), "You have "+PlayerPrefs.GetInt("ScorePrefs")+" Points",labels);

		if(PlayerPrefs.GetInt("NOT_ENOUGH")==1){
	     GUI.Label(new Rect(Screen.width-350, 50, 200, 20), "You have Not enough Points", labels);
		 }
		
	// Positions map to car slots as 0→0, 1→1, 2→2, -1→3 and -2→4, so cars needs at least five
	// entries.
	if(count == 0)
	    {
		 cars[0].SetActive(true);
		 cars[1].SetActive(false);
		  	  
		 cars[2].SetActive(false);
		 cars[3].SetActive(false);
		 cars[4].SetActive(false);
		  
		 PlayerPrefs.SetInt("CarNo",0);
	    }
	  
	 if(count == 1)
	   	{ 
		 cars[0].SetActive(false);
	     cars[1].SetActive(true);
		  
		 cars[2].SetActive(false);
		 cars[3].SetActive(false);
		 cars[4].SetActive(false);
		
		 // Prices are read from a separate mapping (1→3, 2→4, -1→2, -2→1), so price also needs at
		 // least five entries.
		 GUI.Label(new Rect(10, 10, 200, 20), ""+ price[3].ToString()+" Points",labels);
	     PlayerPrefs.SetInt("CarNo",1);
		 locked=true;
	   	}
	  
	  if(count == 2)
	  	{
	    cars[0].SetActive(false);
		cars[1].SetActive(false);
		cars[2].SetActive(true);
		  
		 cars[3].SetActive(false);
		 cars[4].SetActive(false);
		
		 GUI.Label(new Rect(10, 10, 200, 20), ""+ price[4].ToString()+" Points",labels);
	     PlayerPrefs.SetInt("CarNo",2);
		locked= true;
		}
      if(count == -1)
	  	{
	    cars[0].SetActive(false);
		cars[1].SetActive(false);
		cars[2].SetActive(false);
		cars[3].SetActive(true);
		 cars[4].SetActive(false);
		 
		 GUI.Label(new Rect(10, 10, 200, 20), ""+ price[2].ToString()+" Points",labels);
		 // CarNo stores the array slot (3 here), while SelectedCar stores the raw count (-1 here).
		 PlayerPrefs.SetInt("CarNo",3);
		 locked = true;
		}
		
		if(count == -2)
	  	{
	    cars[0].SetActive(false);
		cars[1].SetActive(false);
		cars[2].SetActive(false);
		cars[3].SetActive(false);
		cars[4].SetActive(true);
		 
		 GUI.Label(new Rect(10, 10, 200, 20), ""+ price[1].ToString()+" Points",labels);
		 PlayerPrefs.SetInt("CarNo",4);
		 locked = true;
		}
		
	   if(GUI.Button(new Rect(Screen.width-250, Screen.height/2+100, 250, 100), "", SelectBtn))
	     {
		  // Car 0 needs no purchase; the World value picks which level loads.
		  if(count == 0 && PlayerPrefs.GetInt("World")==0)
	   	   {
		    Application.LoadLevel("HighWay01");
		   
		    PlayerPrefs.SetInt("SelectedCar",0);
	        }
		 
		  if(count == 0 && PlayerPrefs.GetInt("World")==1)
	   	   {
		    Application.LoadLevel("City01");
		    PlayerPrefs.SetInt("SelectedCar",0);
	        }
		  
		  
		  // Owned cars are recorded under keys such as "purschased-1" for count -1, so the key
		  // text includes the sign of count.
		  if(PlayerPrefs.GetInt("purschased"+count)==1)
		    {
		     PlayerPrefs.SetInt("purschased"+count,1);
		     PlayerPrefs.SetInt("SelectedCar",count);
		     if(PlayerPrefs.GetInt("World")==0)
		   { Application.LoadLevel("HighWay01");}
			 else
			 {
				 Application.LoadLevel("City01");
			 }
		    }
		   
	     }
		 
	  // The Buy button is only drawn for a car that is neither owned nor car 0.
	  if(PlayerPrefs.GetInt("purschased"+count)==1 || (count ==0)){return;}
	  
	  
	   if(GUI.Button(new Rect(10, Screen.height/2+100, 250, 100),"",BuyBtn))
	     {
		
		  // This reproduces the price mapping: count 2 gives 2+2=4, and count -2 gives -2+3=1.
		  int priceIndex = count > 0 ? count + 2 : count + 3;
	      if( price[priceIndex] > score ){
		  print("Not Enough Money");
		  PlayerPrefs.SetInt("NOT_ENOUGH",1);
		  }
	    
	    // A purchase needs a score strictly above the price; for example, with score 500 and
	    // price[3]=300, score becomes 200, and both the points and ownership are saved.
	    if(price[3] < score && count ==1 && PlayerPrefs.GetInt("purschased"+count)==0)
	   {
	    score = score - price[3];
		locked=false;
		purchaseBool = true;
	    PlayerPrefs.SetInt("ScorePrefs", score);
	    
	    PlayerPrefs.SetInt("purschased"+count,1);
	    PlayerPrefs.SetInt("SelectedCar",count);
	    
	       }
		 
		 if(price[4] < score && count ==2 && PlayerPrefs.GetInt("purschased"+count)==0)
	   {
	    score = score - price[4];
		locked=false;
		purchaseBool =true;
		
	    PlayerPrefs.SetInt("ScorePrefs", score);
	    
	    PlayerPrefs.SetInt("purschased"+count,1);
	    PlayerPrefs.SetInt("SelectedCar",count);
	    
	       }
		
		if(price[2] < score && count == -1 && PlayerPrefs.GetInt("purschased"+count)==0)
	   {
	    score = score - price[2];
		locked=false;
		purchaseBool =true;
	    PlayerPrefs.SetInt("ScorePrefs", score);
	    
	    PlayerPrefs.SetInt("purschased"+count,1);
	    PlayerPrefs.SetInt("SelectedCar",count);
	    
	       }

			
		if(price[1] < score && count == -2 && PlayerPrefs.GetInt("purschased"+count)==0)
	   {
	    score = score - price[1];
		locked=false;
		purchaseBool = true;
	    PlayerPrefs.SetInt("ScorePrefs", score);
	    
	    PlayerPrefs.SetInt("purschased"+count,1);
	    PlayerPrefs.SetInt("SelectedCar",count);
	    
	       }
	     }//end of if

	}//onGUI end
	
}
