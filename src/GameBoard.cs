/*
 * Builds a grid of cells, keyed "x_y" in mBoard, and gives each cell a random piece. After a swap,
 * StartMatchCheck runs MatchCheck, which searches for runs through both swapped cells, removes
 * them, collapses each column and refills the empty cells. CheckForChainMatches then re-searches
 * the cells those steps touched, pass after pass, until a pass adds no runs. mMatchCount,
 * mChainLoops, mChainIDS, the two match lists and the mCheck visit grid are shared by these steps.
 * BoardInput.allowBoardInput stays false until the sequence ends, and other classes reach the
 * board through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameBoard : MonoBehaviour {

	public int mBoardWidth = 8;
	public int mBoardHeight = 8;

	public float mCellWidth	= 3;
	public float mCellHeight = 3;
	int mTotalCells;

	public BoardCell mCellPrefab;
	public Transform mTopLeftSpawn;
	public BoardObject[] mObjectPrefabs;

	public Dictionary<string,BoardCell> mBoard = new Dictionary<string,BoardCell>();

	private int[,] mCheck;

	public int mMinMatches	= 3;
	public int mMatchCount	= 0;

	public int mChainLoops;

	public int mMatchCountVerticle	= 0;
	public int mMatchCountHorizontal	= 0;

	public bool didFindMatchVerticle;
	public bool didFindMatchHorizontal;
	public bool didFindMatch;

	public float objectFallTime = .7f;
	public float mCollapseDelay = .6f;

	private List<BoardCell> mMatchesVerticle = new List<BoardCell>();
	private List<BoardCell> mMatchesHorizontal = new List<BoardCell>();


	private List<string>	mChainIDS = new List<string>();

	private static GameBoard instance = null;
	public static GameBoard Instance{
		get{ return instance; }
	}

	/// <summary>
	/// Registers the singleton, then checks for an object tagged Manager. If there is none, it
	/// stores this level's name under loadedFromLevel and loads BaseScene; otherwise it clears that
	/// key.
	/// </summary>
	void Awake(){
		instance = this;
		GameObject manager = GameObject.FindWithTag("Manager");
		if(!manager){
			print("** Managers Not found. Loading base Scene " + Application.loadedLevelName);

			//this passes back the level for reload.
			PlayerPrefs.SetString("loadedFromLevel",Application.loadedLevelName);
			Application.LoadLevel("BaseScene");
		}else{
			//must be cleared. if not then level will go to that same level
			PlayerPrefs.SetString("loadedFromLevel",string.Empty);
		}
	}

	/// <summary>
	/// Editor preview: draws one wire cube per grid slot, stepping right by column and down by row
	/// from mTopLeftSpawn.
	/// </summary>
	void OnDrawGizmos(){
		for(int i=0; i<mBoardWidth; i++){
			for(int j=0; j<mBoardHeight; j++){
				Vector3 pos = mTopLeftSpawn.position;
				pos.x += mCellWidth * i;
				pos.y -= mCellWidth * j;
				
				Gizmos.DrawWireCube( pos, new Vector3( mCellWidth, mCellWidth, mCellWidth));
			}
		}
	}

	// Use this for initialization
	void Start () {
		GenerateCells();
		FillBoard();

		// mCheck must exist before any match search, since resetCheck and both Find methods index
		// it by [x, y].
		mCheck = new int[ mBoardWidth, mBoardHeight ];

		resetCheck();
	}

	void GenerateCells(){

		for(int i=0; i<mBoardWidth; i++){
			for(int j=0; j<mBoardHeight; j++){
				Vector3 pos = mTopLeftSpawn.localPosition;
				pos.x += mCellWidth * i;
				// Row 0 sits at mTopLeftSpawn and each higher row is one cell width lower, so key
				// "x_y" means column x, row y.
				pos.y -= mCellWidth * j;

				BoardCell cell = Instantiate(mCellPrefab) as BoardCell;
				cell.transform.parent = transform;
				cell.transform.localPosition = pos;
				cell.name = "Cell-" + i +"_" + j;
				cell.mID = new CellID(i,j);
				mBoard.Add(cell.mID.GetString() ,cell);
			}
		}

	}

	void FillBoard(){
		foreach(KeyValuePair<string, BoardCell> entry in mBoard) {
			//get a random object for this cell.
			int rand = Random.Range(0,mObjectPrefabs.Length);


			BoardObject obj = Instantiate(mObjectPrefabs[rand]) as BoardObject;
			obj.transform.parent = entry.Value.transform;
			obj.transform.localPosition = Vector3.zero;
			entry.Value.mObject = obj;
		}
	}

	public void StartMatchCheck(BoardCell start, BoardCell end){
		StartCoroutine(MatchCheck(start,end));
	}

	/// <summary>
	/// Each CheckForMatches is followed at once by ScoreAndRemoveMatches, because the next
	/// CheckForMatches clears both match lists.
	/// </summary>
	IEnumerator MatchCheck(BoardCell start, BoardCell end){
		mMatchCount = 0;
		mChainLoops = 0;
		BoardInput.allowBoardInput = false;

		yield return new WaitForSeconds(.5f);

		CheckForMatches(start.mID,start.mObject.mType);
		ScoreAndRemoveMatches();

		CheckForMatches(end.mID,end.mObject.mType);
		ScoreAndRemoveMatches();

		yield return new WaitForSeconds(mCollapseDelay);

		CollapseBoard();

		FillMatchedCells();


		// mMatchCount counts the runs that either swapped cell completed.
		if(mMatchCount == 0){
			BoardInput.allowBoardInput = true;
			yield break;
		}

		// Chain passes run with mChainLoops of 1 or more, which raises the score multiplier in
		// BoardObject.Matched.
		mChainLoops++;

		yield return new WaitForSeconds(.8f);
		print("mMatchCount " + mMatchCount);
		StartCoroutine(CheckForChainMatches());
	}

	public IEnumerator CheckForChainMatches(){
		BoardInput.allowBoardInput = false;

		int startMatches = mMatchCount;

		// Takes a copy of mChainIDS and clears it, so cells queued by this pass's removals and
		// collapse are checked in the next pass, not this one.
		string[] cellIDs = new string[mChainIDS.Count];
		mChainIDS.CopyTo(cellIDs);

		mChainIDS.Clear();

		foreach(string cellID in cellIDs){
			CheckForMatches(mBoard[cellID].mID,mBoard[cellID].mObject.mType);
			ScoreAndRemoveMatches();
		}

		yield return new WaitForSeconds(mCollapseDelay);
		
		CollapseBoard();

		FillMatchedCells();

		//if nothing matched then end comboloop.
		if(mMatchCount == startMatches){
			BoardInput.allowBoardInput = true;
			yield break;
		}

		mChainLoops++;

		print("CHAINS " + mChainLoops);

		yield return new WaitForSeconds(.8f);

		
		// Each pass that finds new runs starts a fresh coroutine; input comes back on only in a
		// pass that finds none.
		if(mMatchCount > startMatches){
			StartCoroutine(CheckForChainMatches());
		}
	}



	/// <summary>
	/// Both searches start from the same cell, so a T or L shape counts as two runs and the start
	/// cell appears in both lists. Example: with mMinMatches 3, a vertical run of 3 and a
	/// horizontal run of 2 keep only the vertical list and add 1 to mMatchCount.
	/// </summary>
	public void CheckForMatches(CellID id, BOType type){
		didFindMatch = false;
		didFindMatchVerticle = false;
		didFindMatchHorizontal = false;

		mMatchesVerticle.Clear();
		mMatchesHorizontal.Clear();

		resetCheck();
		FindMatchVerticle(id, type);

		resetCheck();
		FindMatchHorizontal(id, type);

		//if it can be matched then increment mMatchCount to get
		//the amount of matches this initial swap made.
		if(mMatchesVerticle.Count >= mMinMatches){
			didFindMatchVerticle = true;
			mMatchCount++;
		}else{
			mMatchesVerticle.Clear();
		}

		if(mMatchesHorizontal.Count >= mMinMatches){
			didFindMatchHorizontal = true;
			mMatchCount++;

		}else{
			mMatchesHorizontal.Clear();
		}
		
		if(didFindMatchHorizontal || didFindMatchVerticle){
			didFindMatch = true;
		}
	}

	/// <summary>
	/// Passes each cell its run's length and queues its key for the next chain pass;
	/// AddToChainCheck skips keys already queued.
	/// </summary>
	public void ScoreAndRemoveMatches(){
			if(didFindMatchVerticle){
				foreach(BoardCell cell in mMatchesVerticle ){
					cell.Matched(mMatchesVerticle.Count);
					AddToChainCheck(cell.mID.GetString());
				}
			}
			if(didFindMatchHorizontal){
				foreach(BoardCell cell in mMatchesHorizontal ){
					cell.Matched(mMatchesHorizontal.Count);
					AddToChainCheck(cell.mID.GetString());
				}
			}
	}



	public void AddToChainCheck(string key){
		if(!mChainIDS.Contains(key)){
			mChainIDS.Add(key);
		}
	}


	public void resetCheck(){
		for(int i=0; i<mBoardWidth; i++){
			for(int j=0; j<mBoardHeight; j++){
				mCheck[i, j] = 0;
			}
		}
	}

	/// <summary>
	/// Recursive flood along column x. Each visited cell is marked -1 in mCheck and appended to the
	/// list. The walk goes on only into unvisited neighbours holding an object of the same type.
	/// The bound test comes first in each condition, so mCheck is never read at row -1 or at
	/// mBoardHeight. res counts the cells added by this call and its recursion.
	/// </summary>
	public int FindMatchVerticle(CellID id, BOType type){
		int res = 1;

		mCheck[id.x,id.y] = -1;
		mMatchesVerticle.Add(mBoard[id.GetString()]);

		//top
		CellID newID = new CellID(id.x, id.y - 1);
		string key = newID.GetString();
		if(id.y > 0 &&  mCheck[newID.x, newID.y] == 0 && mBoard[key].mObject && mBoard[key].mObject.CompareType(type)){
			res += FindMatchVerticle(newID, type);
		}
		//Bottom
		newID = new CellID(id.x, id.y + 1);
		key = newID.GetString();
		if(id.y < mBoardHeight - 1 &&  mCheck[newID.x, newID.y] == 0 && mBoard[key].mObject && mBoard[key].mObject.CompareType(type)){
			res += FindMatchVerticle(newID, type);
		}

		return res;


	}

	/// <summary>
	/// Same walk as FindMatchVerticle, but along row y, filling mMatchesHorizontal.
	/// </summary>
	public int FindMatchHorizontal(CellID id, BOType type){
		int res = 1;
			
		mCheck[id.x,id.y] = -1;
		mMatchesHorizontal.Add(mBoard[id.GetString()]);
		
		//left
		CellID newID = new CellID(id.x-1, id.y);
		string key = newID.GetString();
		if(id.x > 0 &&  mCheck[newID.x, newID.y] == 0 && mBoard[key].mObject && mBoard[key].mObject.CompareType(type)){
			res += FindMatchHorizontal(newID, type);
		}
		//Right
		newID = new CellID(id.x+1, id.y);
		key = newID.GetString();
		if(id.x < mBoardWidth - 1 &&  mCheck[newID.x, newID.y] == 0 && mBoard[key].mObject && mBoard[key].mObject.CompareType(type)){
			res += FindMatchHorizontal(newID, type);
		}

		return res;
		
		
	}

	public void FillMatchedCells(){
		FillMatchCellsBottom();
	}

	/// <summary>
	/// Mirrors FillMatchCellsBottom, scanning rows from mBoardHeight - 1 down to 0 and spawning
	/// above mTopLeftSpawn; FillMatchedCells calls only the bottom variant.
	/// </summary>
	public void FillMatchCellsTop(){
		string key = string.Empty;


		for(int i = 0; i<mBoardWidth; i++){
			int layers = 1;
			//start at top row and work down to make fixes quicker.		
			for(int j = mBoardHeight-1; j>=0; j--){
				key = i + "_" + j;

				if(mBoard[key].mObject == null){
					Vector3 newPos = mBoard[key].transform.position;
					newPos.y = mTopLeftSpawn.position.y;

					float dropHeight = mCellHeight * layers;
					newPos.y += dropHeight;

					//get random object from the array.
					int rand = Random.Range(0,mObjectPrefabs.Length);
					
					BoardObject obj = Instantiate(mObjectPrefabs[rand]) as BoardObject;
					obj.transform.position = newPos;
					obj.transform.parent = mBoard[key].transform;

					//to make it look like its falling. Falling distance needs to change in speed with how far it travels.
					float fallTime = .7f + (j+layers) * .1f;


					mBoard[key].mObject = obj;
					mBoard[key].mObject.GoToCenterCollapse(fallTime);
					layers ++;
				}
			}
		}
	}

	/// <summary>
	/// In each column, every empty cell gets a new random prefab, tweened into it from a start
	/// point. That point is below the last row by mCellHeight times the number of empty cells found
	/// so far in the column. Example: the second empty cell, at row 5, starts two cell heights
	/// below and moves for .7 + (5 - 2) * .1 = 1.0 s.
	/// </summary>
	public void FillMatchCellsBottom(){
		string key = string.Empty;


		for(int i = 0; i<mBoardWidth; i++){
			int layers = 1;
			//start at bottom row and work up to make fixes quicker.		
			for(int j =0; j<mBoardHeight; j++){
				 key = i + "_" + j;

				if(mBoard[key].mObject == null){
					Vector3 newPos = mBoard[key].transform.position;
					// Every column's last row shares one y, so the y of column 0's cell serves for
					// all columns.
					newPos.y = mBoard["0_"+ (mBoardHeight-1)].transform.position.y;
					//add to y axis by distance
					float dropHeight = mCellHeight * layers;
					newPos.y -= dropHeight;
					
					//get random object from the array.
					int rand = Random.Range(0,mObjectPrefabs.Length);
					
					BoardObject obj = Instantiate(mObjectPrefabs[rand])as BoardObject;
					obj.transform.position = newPos;
					obj.transform.parent = mBoard[key].transform;
					
					//to make it look like its falling. Falling distance needs to change in speed with how far it travels.
					float fallTime = .7f + (j-layers) * .1f;
					
					
					mBoard[key].mObject = obj;
					mBoard[key].mObject.GoToCenterCollapse(fallTime);
					layers ++;
				}
			}
		}
	}

	public void CollapseBoard(){
		CollapseBoardBottom();
	}

	/// <summary>
	/// Mirrors CollapseBoardBottom, scanning from row mBoardHeight - 1 toward row 1 and pulling
	/// from lower-numbered rows; CollapseBoard calls only the bottom variant.
	/// </summary>
	public void CollapseBoardTop(){
		string key = string.Empty;
		string secondKey = string.Empty;
		
		for(int i = 0; i<mBoardWidth; i++){
			//Start at the bottom and cehck all the cells above it to see if anything above has an object and the current doesnt.
			for(int j = mBoardHeight-1; j>0; j--){
				key = i + "_" + j;
				if(mBoard[key].mObject == null){
					int n = 1;
					int k = 0;
					while(true){						
						k = j - n;
						secondKey = i + "_" + k;
						if(k >= 0 ){
							if(mBoard[secondKey].mObject != null){
								float fallTime = .7f + (mBoard[key].mID.y - mBoard[secondKey].mID.y) * .1f;
								
								mBoard[key].CollapseObject(mBoard[secondKey], fallTime);
								AddToChainCheck(secondKey);
								AddToChainCheck(key);
								break;
							}
						}else{
							break;
						}
						n++;
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Scanning rows from 0 upward, each empty cell takes the object from the nearest
	/// higher-numbered row in its column via CollapseObject, and both keys are queued for chain
	/// checking. Example: an empty row 2 whose next object is at row 4 gives fallTime .7 - (2 - 4)
	/// * .1 = 0.9 s.
	/// </summary>
	public void CollapseBoardBottom(){
		string key = string.Empty;
		string secondKey = string.Empty;
		
		for(int i = 0; i<mBoardWidth; i++){
			//Start at the top and cehck all the cells below it to see if anything below has an object and the current doesnt.
			for(int j = 0; j<mBoardHeight; j++){
				key = i + "_" + j;
				if(mBoard[key].mObject == null){
					int n = 1;
					int k = 0;
					while(true){						
						k = j + n;
						secondKey = i + "_" + k;
						if(k < mBoardHeight){
							if(mBoard[secondKey].mObject != null){
								float fallTime = .7f - (mBoard[key].mID.y - mBoard[secondKey].mID.y) * .1f;
								
								mBoard[key].CollapseObject(mBoard[secondKey], fallTime);
								AddToChainCheck(secondKey);
								AddToChainCheck(key);
								break;
							}
						}else{
							break;
						}
						n++;
					}
				}
				
			}
		}
	}
}
