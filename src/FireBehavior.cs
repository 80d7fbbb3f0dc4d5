/*
 * Sets boards tagged Boards on fire one after another, from highest to lowest. Start waits 0.5 s,
 * then collects and sorts the boards. launchFireBoard waits 2 s more, and fireBoard lights one
 * board every 4.5 s, restarting itself until the index passes the end of the array. Singleton
 * returns the last instance to run Awake.
 */
using UnityEngine;
using System.Collections;

public class FireBehavior : MonoBehaviour {

	static private FireBehavior m_singleton;

	public GameObject fire;
	
	private GameObject[] mBoardsGameObjects;
	private GameObject mBoard;

	private GameObject fireInstanciation;
	
	private float mTimeToStartFire;
	private int mFiredBoard;
	
	static public FireBehavior Singleton {
		get { return m_singleton; }
	}
	
	void Awake(){
		StopAllCoroutines();
		mFiredBoard = 0;
		m_singleton = this;
	}
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		
		mBoardsGameObjects = GameObject.FindGameObjectsWithTag("Boards");
		mBoardsGameObjects = boardsSort (mBoardsGameObjects);
		
		StartCoroutine("launchFireBoard");

	}
	
	GameObject[] boardsSort(GameObject[] _mBoardsGameObjects)
	{
		// Every pair is compared and swapped whenever a[i] is higher, which leaves the array
		// sorted in place by descending y: heights 1, 3, 2 end as 3, 2, 1.
		for(int i =0; i< _mBoardsGameObjects.Length; i++)
		{
			for(int j =0; j < _mBoardsGameObjects.Length; j++)
			{
				if(_mBoardsGameObjects[i].transform.position.y > _mBoardsGameObjects[j].transform.position.y)
				{
					mBoard =_mBoardsGameObjects[j];
					_mBoardsGameObjects[j] = _mBoardsGameObjects[i];
					_mBoardsGameObjects[i] = mBoard;
				}
			}
		}
		
		return mBoardsGameObjects;
	}
	
	IEnumerator launchFireBoard()
	{
		
		yield return new WaitForSeconds(2);
		StartCoroutine("fireBoard");
	}
	
	IEnumerator fireBoard()
	{	
		if(mFiredBoard < mBoardsGameObjects.Length)
		{
			// A board destroyed since the search is skipped but still takes a 4.5 s slot.
			if(mBoardsGameObjects[mFiredBoard] != null)
			{
				mBoardsGameObjects[mFiredBoard].GetComponent<FireBoardBehaviorScript>().LunchAnimateFire();
			}
			
			yield return new WaitForSeconds(4.5f);
			mFiredBoard++;
			StartCoroutine("fireBoard");
		}
		
	}
	
}
