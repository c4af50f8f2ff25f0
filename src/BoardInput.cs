using UnityEngine;

public class BoardInput : MonoBehaviour {

	bool isMouseDown;
	public LayerMask cellLayer;

	public BoardCell mStartCell;
	public BoardCell mEndCell;

	bool mHasTriedSwap;
	public static bool allowBoardInput = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// A swap is tried at most once per press. mHasTriedSwap stays set until the button is
		// released, so dragging on across more cells does nothing.
		if(!mHasTriedSwap && Input.GetMouseButton(0) && allowBoardInput){
			isMouseDown = true;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100, cellLayer)){

				if(mStartCell == null){
					mStartCell = hit.transform.GetComponent<BoardCell>();
				}else{
					// Cells are compared by name, which GameBoard makes unique from column and
					// row.
					if(mStartCell.name != hit.transform.name){
						mHasTriedSwap = true;
						mEndCell = hit.transform.GetComponent<BoardCell>();
						mStartCell.Swap(mEndCell);
						print("TRY SWAP HIT " + mStartCell.name + " WITH " + mEndCell.name);
						mStartCell = null;
						mEndCell = null;
					}
				}
			}
		}
		// Release clears a pending start cell, so a press that never reached a second cell starts
		// fresh next time.
		if(Input.GetMouseButtonUp(0)){
			isMouseDown = false;
			mStartCell = null;
			mEndCell = null;
			mHasTriedSwap = false;
		}
	}
}
