/*
 * Shows a queued pop-up each time an achievement is reported and holds every achievement object by
 * key. startDisplayAchievement adds to a list whose first entry is the one on screen; the
 * displayAchievementPopup coroutine slides the panel in, waits, slides it out, drops that entry
 * and starts on the next. OnGUI draws the panel only while a pop-up is showing. Awake builds the
 * panel, fills the dictionary and checks finish-world progress, so the labels exist before any
 * pop-up needs them.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using zaltevik;

///<summary>
/// Class that manages the achievements
///</summary>
public class AchievementManager : MonoBehaviour
{

	/// <summary>
	/// Set only while a pop-up is on screen; OnGUI reads it to decide whether to draw.
	/// </summary>
	private bool isAchievementPopupDisplayed = false;
	
	public Dictionary<string,Achievement> achievementDictionnary = new Dictionary<string, Achievement>();
	
	/// <summary>
	/// Queue of pending pop-ups. Index 0 is the one being shown, so a count of zero means nothing
	/// is showing.
	/// </summary>
	private ArrayList achievementsToDisplayList = new ArrayList();
	
	private ZaltevikGUIPanel mAchievementPanel;

	private ZaltevikGUILabel mAchievementTextLabel;
	private ZaltevikGUILabel mAchievementCoinLabel;
	
	#region Singleton
	
	private static AchievementManager ad_Instance = null;

 	///<summary>
	/// Singleton
	///</summary>
	public static AchievementManager instance
	{
        get
        {
            if (ad_Instance == null)
            {
                // Reuses a manager already in the scene before creating one. Otherwise it attaches
                // to an existing "UIManager" object, or to a new object if there is none.
                ad_Instance = FindObjectOfType(typeof(AchievementManager)) as AchievementManager;
                if (ad_Instance == null)
                {
                    ZaltevikUtil.showLog("Could not locate an AchievementManager object. Creating one...");

                    GameObject obj = GameObject.Find("UIManager");

                    if (obj == null)
                    {
                        obj = new GameObject("AchievementManager");
                    }

                    ad_Instance = obj.AddComponent(typeof(AchievementManager)) as AchievementManager;
                }
            }

            return ad_Instance;
        }
	}

	#endregion
	
	///<summary>
	/// Starts the display of the achievement
	///</summary>
	public void startDisplayAchievement(Achievement iAchievement){
		
		// The check comes before the Add. If a pop-up is already queued, the running coroutine
		// will reach this entry later. Starting a second coroutine here would make two pop-ups
		// share the one panel.
		if(achievementsToDisplayList.Count == 0)
		{
			StartCoroutine(displayAchievementPopup(iAchievement));
		}
		achievementsToDisplayList.Add(iAchievement);
	}
	
	///<summary>
	/// Displays the notification of the achievement
	///</summary>
	IEnumerator displayAchievementPopup(Achievement iAchievement){
		
		mAchievementTextLabel.setText(iAchievement.description);
		mAchievementCoinLabel.setText("+" + iAchievement.coin);
		

		isAchievementPopupDisplayed = true;
		
		// In order: slide in over 1f, stay for 2 seconds, then slide out toward the bottom right
		// over 2.5f. The next pop-up waits until all three steps end.
		yield return StartCoroutine(mAchievementPanel.MoveBackInside(1f,null,0f,ZaltevikGUIWidget.INTERPOLATOR.LINEAR));
		
		yield return new WaitForSeconds(2f);
		
		yield return StartCoroutine(mAchievementPanel.MoveOutside(ZaltevikGUIWidget.DIRECTION.BOTTOM_RIGHT, 2.5f, null, ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
		
		isAchievementPopupDisplayed = false;
		// ArrayList.Remove takes out only the first matching reference. An achievement queued
		// twice is shown twice.
		achievementsToDisplayList.Remove(iAchievement);
		
		
		if(achievementsToDisplayList.Count != 0)
		{
			StartCoroutine(displayAchievementPopup((Achievement)achievementsToDisplayList[0]));
		}
	}
	

	///<summary>
	/// Called when awake
	///</summary>
	void Awake(){
		
		mAchievementPanel = new ZaltevikGUIPanel(false, null, new Vector2(0.6f, 0.6f), new Vector2(0.4f, 0.5f));
		
		new ZaltevikGUISprite(false, mAchievementPanel, new Vector2(0.2f, 0f), 0.8f, "Achievements/achievement_background", ScaleMode.ScaleToFit);
		new ZaltevikGUISprite(false, mAchievementPanel, new Vector2(0.8f,0.45f), 0.12f, ZaltevikTextureManager.GetTexture("sprite_coin"), ScaleMode.ScaleToFit);
		
		mAchievementTextLabel = new ZaltevikGUILabel(mAchievementPanel, new Vector2(0.4f, 0.58f), new Vector2(0.55f, 0f), string.Empty, ZaltevikGUILabel.LabelSize.MEDIUM );
		mAchievementTextLabel.setTextAnchor(TextAnchor.UpperCenter);
		
		mAchievementCoinLabel = new ZaltevikGUILabel(mAchievementPanel, new Vector2(0.55f, 0.52f), new Vector2(0.25f, 0f), string.Empty, ZaltevikGUILabel.LabelSize.MEDIUM );
		mAchievementCoinLabel.setTextAnchor(TextAnchor.MiddleRight);
		
		// Starts the panel off screen, so the first MoveBackInside slides it into view.
		mAchievementPanel.setOutside(ZaltevikGUIWidget.DIRECTION.BOTTOM_RIGHT);
		
		//Initialize achievements
		AchievementFinishWorld finishWorldAchievement = new AchievementFinishWorld();
		// Dictionary.Add throws if two achievement classes share a Key.
		achievementDictionnary.Add(AchievementFinishWorld.Key,finishWorldAchievement );
		achievementDictionnary.Add(AchievementObtainDiamond.Key,new AchievementObtainDiamond());
		achievementDictionnary.Add(AchievementSaveAngel.Key,new AchievementSaveAngel());
		achievementDictionnary.Add(AchievementThrowDemon.Key,new AchievementThrowDemon());
		achievementDictionnary.Add(AchievementBuyItem.Key,new AchievementBuyItem());
		achievementDictionnary.Add(AchievementUseTeleporter.Key,new AchievementUseTeleporter());
		achievementDictionnary.Add(AchievementElectrifyAngel.Key,new AchievementElectrifyAngel() );
		
		// Worlds are numbered from 1 up to coinArray.Length. With four entries, worlds 1 to 4 are
		// checked.
		for(int i = 1 ; i <= finishWorldAchievement.coinArray.Length; i++)
		{
			finishWorldAchievement.checkIfAccomplished(i);
		}
		
	}

	///<summary>
	/// Draw every achievement
	///</summary>
	void OnGUI()
	{
		// The negative depth draws this GUI above GUI with a higher depth.
		GUI.depth = -1;
		if(isAchievementPopupDisplayed){mAchievementPanel.draw();};
	}
}
