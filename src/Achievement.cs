using UnityEngine;

/// <summary>
/// Class  that represents an achievements 
/// </summary>
public class Achievement
{
  //Code that represents this challenge, the format is (NAME_TRY_NB, ex. : CHALLENGE_NB_TRY_500);
  protected string mKey;
	
  //Icon of the challenge 
  private Texture2D mIcon;
	
  //The description, the format is (DESCRIPTION_KEY, ex. : CHALLENGE_NB_TRY_500_DESCRIPTION) ;
  private string mDescription;
	
  //The coin the player will get when finishing the challenge
  private int mCoin;
  
  //ID
  private string mID;
  
  //The status ( <= 0 -> not started; < 1 -> in progress; >= 1 -> completed )
  private float mStatus;

  /// <summary>
  /// Empty constructor
  /// </summary>
  public Achievement(){} 
		
  /// <summary>
  /// Full constructor
  /// </summary>
  public Achievement(Texture2D iIcon,
			 string iDescription,
			 int iCoin)
  {
    mIcon = iIcon;
    mDescription = iDescription;
    mCoin = iCoin;
  }

  /// <summary>
  /// Full constructor
  /// </summary>
  public Achievement(Texture2D iIcon,
		     string iDescription,
		     int iCoin,
		     float iStatus) : this(iIcon,iDescription,iCoin)
  {
    // Icon, description and coin are set first by the chained constructor.
    mStatus = iStatus;
  }


  //Getters/Setters ------------

  public Texture2D icon{
  get {return mIcon;}
    set {mIcon = value;}
  }
  public string description{
  get {return mDescription;}
    set {mDescription = value;}
	}
  
  /// <summary>
  /// the iD ( /!\ Not the key)
  /// </summary>
  public string iD{
	  // This value goes into the analytics label, not the PlayerPrefs key.
	  get {return mID;}
	  set {mID = value;}
	}
  

  public int coin{
    get {return mCoin;}
    set {mCoin = value;}
  }

  /// <summary>
  /// Stored as given, with no clamping. AchievementBasic works out its own status from PlayerPrefs
  /// instead.
  /// </summary>
  public float status{
    get {return mStatus;}
    set {mStatus = value;}
  }
}
