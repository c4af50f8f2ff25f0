using UnityEngine;

/// <summary>
/// When an LEObject enters the trigger, a deleter destroys it if it allows deletion. Otherwise the
/// object is sent this section ID, including objects on a deleter that cannot be deleted.
/// </summary>
public class SetSectionTrigger : MonoBehaviour {
public int ID;
public bool isDeleter;
	// Use this for initialization
	void Start () {
	}
	
	
	
	void OnTriggerEnter(Collider col){
		
		LEObject le = col.gameObject.GetComponent<LEObject>();
		if(le == null) return;
		if(isDeleter && le.allowDelete){
			Destroy(col.gameObject);
		}else{
			col.gameObject.SendMessage("SetSectionID",ID);
		}
		
		
	}
}
