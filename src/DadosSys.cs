/*
 * Keeps the game's session state on an object that survives scene loads: score, lives, chosen
 * ship, weapon charge levels, unlock progress and audio and language settings. Start names the
 * object, turns the inspector ship enum into a ship string, then ResetSystem restores defaults and
 * reloads saved values from PlayerPrefs. Setters clamp their input, and several also write to
 * PlayerPrefs, so fields hold the live values while prefs carry them across restarts. The three
 * weapon levels share one rule: the ship's own colour charges to 400, the others to 300, and any
 * overflow adds one point through AddPontos.
 */
using UnityEngine;

[System.Serializable]
public class DadosSys : MonoBehaviour {

	public PlayerShips myShip;

	public int greenLevel;
	public int blueLevel;
	public int redLevel;

	public int lives;
	
	public EnumWeaponType weaponType;

	public int levelPermission;
	
	/// <summary>
	/// Changed only through SetPontos and AddPontos, neither of which lets it fall below zero.
	/// </summary>
	private double pontos;
	
	private int shipDefense;
	private int shipSpeed;
	
	private string playerShip;
	
	private string level;
	
	private bool bbPermission;
	private bool lmPermission;
	
	/// <summary>
	/// faceNum and twitNum are each clamped to 0..1000 by their setters; networkPoints caches their
	/// sum, so it ranges 0..2000 and is refreshed on every GetNetworkPoints call.
	/// </summary>
	private float faceNum;
	private float twitNum;
	private float networkPoints;
	
	private EnumLanguage language;
	
	private string userName;
	
	public bool musicOn;
	public bool fxOn;

	public bool fullVersion;
	public bool mobileVersion;
	
	public virtual void Start() {
		// The name must be set before ResetSystem runs, because it finds the intro music by the
		// path "Sistema/IntroMusic".
		gameObject.name = "Sistema";
		DontDestroyOnLoad (transform.gameObject);
		SetBbPermission(false);
		SetLmPermission(false);
		// Zeroing here lets ResetSystem load the saved permission, since SetLevelPermission
		// accepts only values above the current one.
		levelPermission = 0;
		// playerShip has to be set before ResetSystem, because ResetWeaponSystem and the
		// colour-level caps branch on it.
		switch(myShip){
			case(PlayerShips.Bluebird): playerShip = "bluebird"; break;
			case(PlayerShips.Lasermark): playerShip = "lasermark"; break;
			default: playerShip = "battleray"; break;
		}
		ResetSystem ();
	}
	
	
	public virtual void ResetSystem () {
        pontos = 0;
        lives = 3;
        shipDefense = 1;
        shipSpeed = 30;
        userName = string.Empty;
        ResetWeaponSystem();
        // Outside the full version a saved total is restored into faceNum up to its cap of 1000,
        // the rest into twitNum.
        if(PlayerPrefs.HasKey("networkPoints") && !IsFullVersion()) {
            // Example: a saved total of 1500 gives faceNum 1000 and twitNum 500.
            SetFaceNum(PlayerPrefs.GetFloat("networkPoints"));
            SetTwitNum(PlayerPrefs.GetFloat("networkPoints") - GetFaceNum());
        } else {
            if (IsFullVersion()) {
                SetFaceNum(1000);
                SetTwitNum(1000);
            } else {
                SetFaceNum(1);
                SetTwitNum(1);
            }
        // Only on this branch is the fresh total written back, so the key exists on the next
        // reset; the full version stores 2000.
        PlayerPrefs.SetFloat("networkPoints", GetNetworkPoints());
        }
        // Example: with a saved value of 4, levelPermission goes from 0 to 4; with no saved key it
        // becomes 1 and is saved.
        if(levelPermission == 0) if (PlayerPrefs.HasKey("levelPermission")) SetLevelPermission(PlayerPrefs.GetInt("levelPermission")); else SetLevelPermission(1);;
        if (userName == string.Empty && PlayerPrefs.HasKey("userName")) SetUserName(PlayerPrefs.GetString("userName"));
        if (PlayerPrefs.HasKey("fxOn")) if (PlayerPrefs.GetInt("fxOn")==1) SetFxOn(true); else SetFxOn(false);
        else SetFxOn(true);
        if (PlayerPrefs.HasKey("musicOn")) if (PlayerPrefs.GetInt("musicOn")==1)SetMusicOn(true);  else SetMusicOn(false);
        else SetMusicOn(true);
        // With no saved key the language field is left as it was.
        if (PlayerPrefs.HasKey("language")) if (PlayerPrefs.GetInt("language")==1) language = EnumLanguage.portugueseBRAZIL; else language = EnumLanguage.englishUSA;
        // Needs an IntroMusic child with an AudioSource under the object named in Start, or Find
        // returns null and this line throws.
        GameObject.Find("Sistema/IntroMusic").GetComponent<AudioSource>().Stop();

	}

	/// <summary>
	/// The ship's own colour starts at 200 and the other two at 100; all of these are under the
	/// caps, so no points are awarded.
	/// </summary>
	public virtual void ResetWeaponSystem () {

        if(GetPlayerShip() == "bluebird") {       // Green, Blue, Red
            SetWeaponType(EnumWeaponType.Blue);
            SetGreenLevel(100);
            SetBlueLevel(200);
            SetRedLevel(100);
        }else if (GetPlayerShip() == "lasermark"){
            SetWeaponType(EnumWeaponType.Red);
            SetGreenLevel(100);
            SetBlueLevel(100);
            SetRedLevel(200);
        } else {
            SetWeaponType(EnumWeaponType.Green);
            SetGreenLevel(200);
            SetBlueLevel(100);
            SetRedLevel(100);
        }
	}

	#region Get
	
		public virtual string GetLevel(){return level;}
		public virtual string GetPlayerShip() {return playerShip;}
		public virtual int GetShipDefense() {return shipDefense;}
		public virtual int GetShipSpeed() {return shipSpeed;}
		public virtual double GetPontos() {return pontos;}
		public virtual int GetLives() {return lives;}
		
		public virtual bool GetBbPermission() {
			// Below 1000 network points the stored flag is cleared, the full version forces it on,
			// and otherwise the last value set is returned.
			if(GetNetworkPoints() < 1000) bbPermission = false;
			if(IsFullVersion()) bbPermission = true;
			return bbPermission;
		}
		public virtual bool GetLmPermission() {
			// Same scheme as GetBbPermission, with a threshold of 2000.
			if(GetNetworkPoints() < 2000) lmPermission = false;
			if(IsFullVersion()) lmPermission = true;
			return lmPermission;
		}
		public virtual float GetFaceNum() {return faceNum;}
		public virtual float GetTwitNum() {return twitNum;}
		public virtual bool IsMobileVersion() {return mobileVersion;}
		public virtual int GetGreenLevel() {return greenLevel;}
		public virtual int GetBlueLevel() {return blueLevel;}
		public virtual int GetRedLevel() {return redLevel;}
		public virtual float GetNetworkPoints() {
			networkPoints = GetTwitNum() + GetFaceNum();
			return networkPoints;
		}
		public virtual EnumWeaponType GetWeaponType() {return weaponType;}
		public virtual int GetLevelPermission() {return levelPermission;}
		public virtual string GetUserName() {return userName;}
		public virtual bool IsFullVersion() {return fullVersion;}
		public virtual bool IsMusicOn() {return musicOn;}
		public virtual bool IsFxOn() {return fxOn;}
		public virtual EnumLanguage GetLanguage() {return language;}
	
	#endregion
	
	#region Set

		public virtual void SetFaceNum(float i) {
			if(i < 0) i = 0;
			if (i > 1000) i = 1000;
			faceNum = i;
		}
		public virtual void SetTwitNum(float i) {
			if(i < 0) i = 0;
			if (i > 1000) i = 1000;
			twitNum = i;
		}
		public virtual void SetLevel(string lvl){level = lvl;}
		
		/// <summary>
		/// Any string not matched here makes the ship "battleray".
		/// </summary>
		public virtual void SetPlayerShip(string s){
			if(s == "battelray" || s == "bluebird" || s == "lasermark") 
				playerShip = s;
			else
				playerShip = "battleray";
		}
		
		public virtual void SetShipDefense(int i){shipDefense = i;}
		public virtual void SetShipSpeed(int i){shipSpeed = i;}
		
		public virtual void SetLives(int i){
			// Lives never go below -1, whatever AddLives subtracts.
			if(i < -1) i = -1;
			lives = i;
		}
		
		public virtual void SetPontos(double l){
			if(l < 0) l =0;
			pontos = l;
		}
		
		public virtual void SetBbPermission(bool b) {bbPermission = b;}
		public virtual void SetLmPermission(bool b) {lmPermission = b;}
		
		/// <summary>
		/// Values at or below the current permission are ignored; others are clamped to 1..10 and
		/// saved. Example: with the current value 3, passing 12 stores and saves 10.
		/// </summary>
		public virtual void SetLevelPermission(int i) {
			if (i <= levelPermission) return;
			if(i < 1) i = 1;
			if (i > 10) i = 10;
			
			levelPermission = i;
			PlayerPrefs.SetInt("levelPermission", i);
		}
	
		/// <summary>
		/// Example: for a bluebird, 450 skips the first check, then is cut to 300 with one point
		/// added; for a battleray, 350 passes both checks unchanged.
		/// </summary>
		public virtual void SetGreenLevel(int f){
			if(f < 100) f = 100;
			if(f > 400 && playerShip == "battleray"){
				f = 400;
				AddPontos(1);
			}
	
			if(f > 300 && playerShip != "battleray"){
				f = 300;
				AddPontos(1);
			}
			greenLevel = f;
		}
	
		public virtual void SetBlueLevel(int f){
			if(f < 100) f = 100;
			if(f > 400 && playerShip == "bluebird"){
				f = 400;
				AddPontos(1);
			}
	
			if(f > 300 && playerShip != "bluebird"){
				f = 300;
				AddPontos(1);
			}
			blueLevel = f;
		}
		
		public virtual void SetRedLevel(int f){
			if(f < 100) f = 100;
			if(f > 400 && playerShip == "lasermark"){
				f = 400;
				AddPontos(1);
			}

			if(f > 300 && playerShip != "lasermark"){
				f = 300;
				AddPontos(1);
			}
			redLevel = f;
		}
		
		public virtual void SetWeaponType (EnumWeaponType wt) { weaponType = wt;	}
		public virtual void AddLives (int i) { SetLives(lives + i); }
		/// <summary>
		/// A negative amount is treated as zero, so this never lowers the total.
		/// </summary>
		public virtual void AddPontos(double l){
			if(l < 0) l =0;
			pontos += l;
		}
	
		/// <summary>
		/// The charge goes to the current weapon's colour, and the float sum is truncated to int.
		/// Example: a bluebird with blue at 380 adding 35.7 gets 415, which is capped to 400 with
		/// one point added.
		/// </summary>
		public virtual void AddCharge (float f){
			if(f < 0) f =0;
			switch (weaponType) {
				case EnumWeaponType.Red: SetRedLevel((int)(GetRedLevel() + f)); break;
				case EnumWeaponType.Blue: SetBlueLevel((int)(GetBlueLevel() + f)); break;
				case EnumWeaponType.Green: SetGreenLevel((int)(GetGreenLevel() + f)); break;
				default: break;
			}
		}
        public virtual void SetMusicOn(bool b)
        {
            musicOn=b;
            if (b) PlayerPrefs.SetInt("musicOn", 1);
            else
            {
                PlayerPrefs.SetInt("musicOn", 0);
                // Turning music off also stops the intro music at once.
                if (!b) GameObject.Find("Sistema/IntroMusic").GetComponent<AudioSource>().Stop();
            }
        }
        public virtual void SetFxOn(bool b)
        {
            fxOn=b;
            if (b) PlayerPrefs.SetInt("fxOn", 1);
            else PlayerPrefs.SetInt("fxOn", 0);
        }
        public virtual void SetLanguage(EnumLanguage lg)
        {
            language = lg;
            // The language is saved as 1 for portugueseBRAZIL and 0 for anything else; ResetSystem
            // reads it back the same way.
            if (lg == EnumLanguage.portugueseBRAZIL) PlayerPrefs.SetInt("language", 1);
            else PlayerPrefs.SetInt("language", 0);
        }
        public virtual void SetUserName(string s)
        {
            userName = s;
            PlayerPrefs.SetString("userName", userName);
        }
	
	#endregion
	
}
