/*
 * Lays out four image-only buttons from the screen size at Start and draws them on each OnGUI pass
 * while Racing_Car_01.race_mode is Idle and the Parking preference is 0.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinAct : MonoBehaviour
{
	public Texture2D HealthRed;
	public Texture2D HealthGreen;
	public Texture2D pauseDialogue;
	public GUIStyle BoosterStyle;
	public GUIStyle BrakerStyle;
	public GUIStyle indicatorB;
	public GUIStyle indicatorL;
	public bool pauseBoolean;
	public Rect BoosterRect;
	public Rect BoosterRect1;
	public Rect indicatorRect;
	public Rect indicatorRect1;
	public Rect healthPosG;
	public Rect healthPosR;
	public Rect dpGrp;
	public Rect grpRect;
	public Rect pauseDialoguePos;
	public float w;
	public float h;

	public CoinAct()
	{
		this.pauseBoolean = true;
	}

	public void Start()
	{
		// The screen size is read once here, so later resolution changes do not move the rects.
		this.w = Screen.width;
		this.h = Screen.height;
		this.pauseDialogue = (Texture2D)Resources.Load("Pause Menu 1");
		this.dpGrp = new Rect(this.w * 0.02f, this.h * 0.02f, this.w * 0.5f, this.w * 0.5f);
		// grpRect is h * 1.2 wide and centred horizontally: on a 1080-high screen it is 1296 wide
		// and starts at x 312.
		this.grpRect = new Rect(this.w * 0.5f - 0.5f * (this.h * 1.2f), this.h * 0.5f - 0.45f * (0.95f * this.h), this.h * 1.2f, this.h * 0.95f);
		this.pauseDialoguePos = new Rect(0, this.grpRect.height * 0.15f, this.grpRect.width, this.grpRect.height * 0.7f);
		// Button rects are sized by width: on 1920x1080, BoosterRect1 sits at (1632, 792) and is
		// 192 square. The indicators are offset by fixed pixel amounts from the centre.
		this.BoosterRect1 = new Rect(Screen.width - Screen.width * 0.15f, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
		this.indicatorRect = new Rect(Screen.width / 2 - 200, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
		this.indicatorRect1 = new Rect(Screen.width / 2 + 150, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
		this.BoosterRect = new Rect(Screen.width - Screen.width * 0.95f, Screen.height - Screen.width * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f);
	}

	public void OnGUI()
	{
		MonoBehaviour.print(Racing_Car_01.race_mode);
		if (Racing_Car_01.race_mode == "Idle" && PlayerPrefs.GetInt("Parking") == 0)
		{
			// BoosterRect is drawn with BrakerStyle and BoosterRect1 with BoosterStyle.
			if (GUI.Button(this.BoosterRect, string.Empty, this.BrakerStyle))
			{
			}
			if (GUI.Button(this.BoosterRect1, string.Empty, this.BoosterStyle))
			{
			}
			if (GUI.Button(this.indicatorRect, string.Empty, this.indicatorL))
			{
			}
			if (GUI.Button(this.indicatorRect1, string.Empty, this.indicatorB))
			{
			}
		}
	}

	public int GetFontSize(int Ratio)
	{
		// Integer division: 1080 with Ratio 20 gives 54, and a Ratio of 0 throws
		// DivideByZeroException.
		return Mathf.Min(Screen.width, Screen.height) / Ratio;
	}
}
