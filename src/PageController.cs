using UnityEngine;

/// <summary>
/// Steps through tutorial pages one at a time and sends OnFinish to the game object tree after the
/// last page.
/// </summary>
public class PageController : MonoBehaviour {
	public GameObject[] Pages;
    public string OnFinish;
	private int startIndex;
	private int endIndex;
	
	private int index { get; set; }
	
	public void InitPages(int start){
		startIndex = start;
		endIndex = Pages.Length;
		index = startIndex;
		// Other pages are not deactivated here, so they must start inactive.
		Pages[startIndex].SetActive(true);
	}
	
	public void SetPagesEndIndex(int end){
		endIndex = end;
	}
	
	public void GoToNextPage(){
		Pages[index].SetActive(false);
		index ++;
		// endIndex is inclusive when set via SetPagesEndIndex; InitPages sets it to Pages.Length,
		// so the second check caps it then.
		if(index > endIndex || index >= Pages.Length){
            Managers.Game.gameObject.BroadcastMessage(OnFinish, SendMessageOptions.DontRequireReceiver);
		}else{
			Pages[index].SetActive(true);
		}
		
	}
	
	public void EndPageView(){
		if(index <= endIndex && index < Pages.Length){
			Pages[index].SetActive(false);
		}
	}
}
