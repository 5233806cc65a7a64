/*
 * Runs a weapon shop screen drawn with IMGUI in 1280x800 virtual coordinates scaled to the real
 * screen. Arrow buttons slide guns with iTween and change next, the shown index. Each gun's
 * PlayerPrefs key "GUN"+index holds 0, 1 or 2, which picks whether the Buy, Equip or selected_
 * button is drawn, and buying spends the "Cash" key. Play sets load_bool, which swaps the shop for
 * a loading bar, and loads GamePlay after 2 seconds. Escape returns to Main after 1 second.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gunselection : MonoBehaviour
{
	public GameObject[] guns;

	public GUIStyle Play_;

	public GUIStyle left_;

	public GUIStyle right_;

	public GUIStyle cash_;

	public GUIStyle ammount_;

	public GUIStyle gunName;

	public GUIStyle Buy_;

	public GUIStyle Equip_;

	public GUIStyle selected_;

	public int[] Amount;

	public int Swidth;

	public int Sheight;

	public int next;

	public GameObject Main_Music;

	public AudioClip buy_sound;

	public AudioClip eqp_sound;

	public Texture loading;

	public Texture BackgroundTexture;

	public bool load_bool;

	public Texture loading_Tex;

	public Texture p1_progressBarFull;

	public float loadProgress;

	public Texture ifunds;

	public float alpha_;

	public gunselection()
	{
		Swidth = 1280;
		Sheight = 800;
	}

	public virtual void Start()
	{
		iTween.MoveTo(guns[next], new Vector3(0f, 0f, 0f), 2f);
		// "GUN"+0 joins to "GUN0"; setting it to 2 on every Start keeps the first gun in the state
		// that draws the selected_ button.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("GUN", 0), 2);
		if (PlayerPrefs.GetInt("Music", 1) == 1)
		{
			Main_Music.audio.Play();
		}
		// Analytics messages go out only while SendAnalytics is 0, its default.
		if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
		{
			gameObject.SendMessage("ChangeScreen");
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			StartCoroutine(load_Main());
		}
	}

	public virtual IEnumerator load_Main()
	{
		gameObject.SendMessage("HideBanner");
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("Main");
	}

	public virtual void OnGUI()
	{
		AutoResize(Swidth, Sheight);
		if (load_bool)
		{
			// The bar grows by 0.1 of its full width per second, so after the 2 second wait in
			// Load_Level it shows about 0.2; the group clips the full texture to that width.
			loadProgress = loadProgress + Time.deltaTime * 0.1f;
			GUI.DrawTexture(new Rect(0f, 0f, Swidth, Sheight), BackgroundTexture);
			GUI.DrawTexture(new Rect(60f, Sheight - 150f, loading_Tex.width, loading_Tex.height), loading_Tex);
			GUI.BeginGroup(new Rect(80 + loading_Tex.width, Sheight - 130f, p1_progressBarFull.width * loadProgress, p1_progressBarFull.height));
			GUI.DrawTexture(new Rect(0f, 0f, p1_progressBarFull.width, p1_progressBarFull.height), p1_progressBarFull);
			GUI.EndGroup();
		}
		else
		{
			// The && short-circuits, so the left button is not drawn at index 0; the current gun
			// slides to x=20 and the previous one to the origin.
			if (next > 0 && GUI.Button(new Rect(35f, Sheight / 2 - 83, 156f, 166f), string.Empty, left_))
			{
				iTween.MoveTo(guns[next], new Vector3(20f, 0f, 0f), 2f);
				next--;
				iTween.MoveTo(guns[next], new Vector3(0f, 0f, 0f), 2f);
			}
			if (next < guns.Length - 1 && GUI.Button(new Rect(Swidth - 156 - 35, Sheight / 2 - 83, 156f, 166f), string.Empty, right_))
			{
				iTween.MoveTo(guns[next], new Vector3(-20f, 0f, 0f), 2f);
				next++;
				iTween.MoveTo(guns[next], new Vector3(0f, 0f, 0f), 2f);
			}
			GUI.Label(new Rect(35f, 35f, 96f, 86f), RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt("Cash", 0)), cash_);
			GUI.Label(new Rect(Swidth / 2 - 48, Sheight - 86 - 106, 96f, 86f), RuntimeServices.op_Addition("WEAPON: ", guns[next].name), gunName);
			// Amount is indexed by next, so it needs an entry for every gun.
			GUI.Label(new Rect(Swidth / 2 - 48, Sheight - 86 - 25, 96f, 86f), RuntimeServices.op_Addition("BUY FOR: $", Amount[next]), ammount_);
			if (GUI.Button(new Rect(0f, Sheight - 97 - 50, 286f, 97f), string.Empty, Play_))
			{
				load_bool = true;
				gameObject.SendMessage("HideBanner");
				StartCoroutine(Load_Level());
				if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
				{
					gameObject.SendMessage("ButtonPressed", "Let's Play");
				}
			}
			// Buy, Equip and selected_ share one rect; which one appears depends on the gun's
			// stored state.
			if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("GUN", next), 0) == 0 && GUI.Button(new Rect(Swidth - 286 - 35, Sheight - 97 - 35, 286f, 97f), string.Empty, Buy_))
			{
				// With too little cash, alpha_ is set to 1, which fades the ifunds texture out
				// over about 3.3 seconds at 0.3 per second.
				if (PlayerPrefs.GetInt("Cash", 0) >= Amount[next])
				{
					PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) - Amount[next]);
					PlayerPrefs.SetInt(RuntimeServices.op_Addition("GUN", next), 1);
					if (PlayerPrefs.GetInt("Sound", 1) == 1)
					{
						audio.clip = buy_sound;
						audio.Play();
					}
				}
				else
				{
					alpha_ = 1f;
				}
				if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
				{
					gameObject.SendMessage("ButtonPressed", "Buy");
				}
			}
			if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("GUN", next), 0) == 1 && GUI.Button(new Rect(Swidth - 286 - 35, Sheight - 97 - 35, 286f, 97f), string.Empty, Equip_))
			{
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("GUN", next), 2);
				if (PlayerPrefs.GetInt("Sound", 1) == 1)
				{
					audio.clip = eqp_sound;
					audio.Play();
				}
				if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
				{
					gameObject.SendMessage("ButtonPressed", "Equip");
				}
			}
			if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("GUN", next), 0) == 2 && GUI.Button(new Rect(Swidth - 286 - 35, Sheight - 97 - 35, 286f, 97f), string.Empty, selected_))
			{
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("GUN", next), 1);
			}
			if (alpha_ > 0)
			{
				alpha_ = alpha_ - Time.deltaTime * 0.3f;
			}
			// The ifunds texture is drawn every frame, but at alpha 0 it is invisible; the alpha
			// is reset to 1 afterwards so the fade does not carry into later GUI drawing.
			Color color = GUI.color;
			color.a = alpha_;
			GUI.color = color;
			GUI.DrawTexture(new Rect(Swidth / 2 - ifunds.width / 2, 300f, ifunds.width, ifunds.height), ifunds);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
		}
	}

	public virtual IEnumerator Load_Level()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevelAsync("GamePlay");
	}

	/// <summary>
	/// A scale-only GUI matrix maps virtual coordinates to pixels; for example, a 1920x1200 screen
	/// with 1280x800 gives a scale of 1.5 on both axes.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight)
	{
		float width = UnityBuiltins.parseFloat(screenWidth);
		float height = UnityBuiltins.parseFloat(screenHeight);
		Vector2 scale = new Vector2(Screen.width / width, Screen.height / height);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1f));
	}
}
