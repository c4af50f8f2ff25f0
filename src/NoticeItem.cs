/*
 * Holds one notice's content, placement and timing for NoticeManager. The constructor and Clone
 * take the duration and location defaults from the manager, and newItem clones the manager's
 * DefaultItem when one exists. incrementElapsedTime advances elapsed time, and
 * shouldContinueDisplaying compares it with the duration and the Expired flag. drawNotice acts
 * only on repaint events, plays the sound once per reset and then works out the box origin, which
 * subclasses override.
 */
using System;
using UnityEngine;

public class NoticeItem : ICloneable {
	
	/// <summary>
	/// Sentinel duration meaning the notice never times out, so only Expired can end it.
	/// </summary>
	public const int DisplayDurationInfinite = -1;
	
	protected bool playedEffect = false;
	
	[SerializeField]
	private GUISkin noticeSkin = null;
	
	[SerializeField]
	private Texture2D icon;
	
	[SerializeField]
	private AudioClip soundEffect;
	
	[SerializeField]
	private NoticeAppearanceLocation displayLocation;
	
	[SerializeField]
	private int displayDuration;
	
	[SerializeField]
	private string title;
	
	[SerializeField]
	private string message;
	
	[SerializeField]
    private float elapsedDisplayDuration = 0f;
	
	[SerializeField]
	private bool expired = false;
	
	[SerializeField]
	private int moneyValue;

	public int MoneyValue{
		get {return moneyValue;}
		set {moneyValue = value;}
	}
	
	public GUISkin NoticeSkin{
		get{
			// Falls back to the manager's default skin and stores it in the field, so later reads
			// skip this lookup.
			if(noticeSkin == null){
				noticeSkin = NoticeManager.Instance.defaultSkin;
			}
			return noticeSkin;
		}
		set {noticeSkin = value;}
	}
	
	public Texture2D Icon {
		get {return icon;}
		set {icon = value;}
	}
	
	public AudioClip SoundEffect{
		get {return soundEffect;}
		set {soundEffect = value;}
	}
	
	public NoticeAppearanceLocation DisplayLocation {
		get {return displayLocation;}
		set {displayLocation = value;}
	}
	
	public int DisplayDuration {
		get {return displayDuration;}
		set {displayDuration = value;}
	}
	
	public string Title{
		get {return title;}
		set {title = value;}
	}
	
	public string Message {
		get {return message;}
		set {message = value;}
	}
	
	protected float ElapsedDisplayDuration {
		get {return elapsedDisplayDuration;}
		set {elapsedDisplayDuration = value;}
	}
	
	public bool Expired {
		get {return expired;}
		set {expired = value;}
	}

	
	
	//Initialization:
	public static NoticeItem newItem (){
		NoticeItem item = null;
		if(NoticeManager.Instance.DefaultItem != null){
			// Cloning runs setDefaults, so the copy keeps the default item's texts, icon and sound
			// but takes its duration and location from the manager again.
			item = (NoticeItem)NoticeManager.Instance.DefaultItem.Clone();
		}else {
			item = new NoticeItem();
		}
		return item;
	}
	/// <summary>
	/// Needs NoticeManager.Instance to exist, because setDefaults reads the defaults from it.
	/// </summary>
	public NoticeItem (){
		setDefaults();
	}
	
	public virtual object Clone(){
		NoticeItem cloned = (NoticeItem)this.MemberwiseClone();
		cloned.setDefaults();
		return cloned;
	}
	
	protected virtual void setDefaults (){
		DisplayDuration = NoticeManager.Instance.DefaultDuration;
		DisplayLocation = NoticeManager.Instance.DefaultLocation;
	}

	//Display Management:
	public virtual void incrementElapsedTime (){
		// Uses Time.deltaTime, so elapsed time follows the game's time scale.
		ElapsedDisplayDuration += Time.deltaTime;
	}
	public virtual void resetElapsedTime (){
		ElapsedDisplayDuration = 0f;
	}
	public virtual void reset (){
		resetElapsedTime ();
		Expired = false;
		playedEffect = false;
	}
	public virtual bool shouldContinueDisplaying (){
		// Example: with DisplayDuration 3, the notice stays at an elapsed 3.0 and drops at 3.02,
		// and Expired ends it even when the duration is infinite.
		return (((ElapsedDisplayDuration <= DisplayDuration) || (DisplayDuration == DisplayDurationInfinite)) && (!Expired));
	}
	public void post (){
		NoticeManager.Instance.postNotice(this);
	}
	
	//Drawing:
	protected virtual void calculateBoxSize (out float boxHeight, out float boxWidth){
		// Box width is capped at 80 percent of the screen, so on a 1000-pixel screen it is never
		// wider than 800.
		float maxWidth = Screen.width * 0.8f;
		
		GUIStyle style = NoticeSkin.label;
		
		// Width fits the wider of the message plus 15 pixels or the title. An icon adds its width
		// plus 5 and may raise the height above 50.
		float boxWidthRequired = style.CalcSize(new GUIContent(Message)).x + 15f;
		Vector2 titleSize = style.CalcSize(new GUIContent(Title));
		boxWidthRequired = Mathf.Max(boxWidthRequired, titleSize.x);
		
		boxHeight = 50f;
		
		if(Icon != null){
			boxWidthRequired += Icon.width + 5f;
			boxHeight = Mathf.Max(boxHeight, Icon.height+titleSize.y);
		}
		
		// The skin's box borders add to both width and height before the width cap applies.
		RectOffset borders = NoticeSkin.box.border;
		boxWidthRequired += borders.left + borders.right;
		boxHeight += borders.top + borders.bottom;
		
		boxWidth = Mathf.Min(maxWidth, boxWidthRequired);
	}
	protected virtual void calculateBoxOrigin (float boxHeight, float boxWidth, out float boxX, out float boxY){
		//Determine X
		boxX = 0f;
		boxY = 0f;
		// Unspecified is centered horizontally and placed at the bottom. Example: a 200-wide box
		// on a 1000-wide screen gets x 400.
		switch(DisplayLocation){

			case NoticeAppearanceLocation.Unspecified:
			case NoticeAppearanceLocation.TopCenter:
			case NoticeAppearanceLocation.BottomCenter:
			case NoticeAppearanceLocation.Centered:
				//Center Horizontally
				boxX = (Screen.width / 2f) - (boxWidth / 2f);
				break;
			case NoticeAppearanceLocation.TopLeft:
			case NoticeAppearanceLocation.BottomLeft:
			case NoticeAppearanceLocation.CenterLeft:
				//Place on left
				boxX = 0f;
				break;
			case NoticeAppearanceLocation.TopRight:
			case NoticeAppearanceLocation.BottomRight:
			case NoticeAppearanceLocation.CenterRight:
				boxX = Screen.width - boxWidth;
				break;
		}
		
		//Determine Y
		switch(DisplayLocation){
			case NoticeAppearanceLocation.Unspecified:
			case NoticeAppearanceLocation.BottomLeft:
			case NoticeAppearanceLocation.BottomCenter:
			case NoticeAppearanceLocation.BottomRight:
				//Place at bottom
				boxY = Screen.height - boxHeight;
				break;
			case NoticeAppearanceLocation.TopLeft:
			case NoticeAppearanceLocation.TopCenter:
			case NoticeAppearanceLocation.TopRight:
				boxY = 0f;
				break;
			case NoticeAppearanceLocation.CenterLeft:
			case NoticeAppearanceLocation.CenterRight:
			case NoticeAppearanceLocation.Centered:
				//Center Vertically
				boxY = (Screen.height / 2f) - (boxHeight / 2f);
				break;
		}
	}
	public virtual void playSoundEffect (){
		// Plays at most once until reset clears playedEffect, and only when both a clip and the
		// manager's audio source exist.
		if((SoundEffect != null) && (!playedEffect) && (NoticeManager.Instance.audioSource != null)){
			NoticeManager.Instance.audioSource.PlayOneShot(SoundEffect);
			playedEffect = true;
		}
	}
	public virtual void drawNotice (){
		if(NoticeSkin == null){
			return;
		}
		// IMGUI calls draw code for several event types each frame, and acting only on Repaint
		// keeps the sound and timing logic to the repaint pass.
		if(Event.current.type != EventType.Repaint){
			return;
		}
		
		playSoundEffect();
		doDrawNotice();
	}
	public virtual void doDrawNotice(){
		// Passes a zero size, so the base placement depends only on DisplayLocation. Subclasses
		// can override calculateBoxOrigin to do per-frame work, as the achievement item does.
		float boxHeight = 0f, boxWidth = 0f;
		
		float boxX, boxY;
		
		calculateBoxOrigin(boxHeight, boxWidth, out boxX, out boxY);
	}
	
	/// <summary>
	/// Names must match exactly, case included. Any other string, null among them, leaves
	/// DisplayLocation unchanged.
	/// </summary>
	public void SetDisplayLocationFromString (string desc){
		if(desc == "Unspecified"){
			DisplayLocation = NoticeAppearanceLocation.Unspecified;
		}else if(desc == "TopLeft"){
			DisplayLocation = NoticeAppearanceLocation.TopLeft;
		}else if(desc == "TopCenter"){
			DisplayLocation = NoticeAppearanceLocation.TopCenter;
		}else if(desc == "TopRight"){
			DisplayLocation = NoticeAppearanceLocation.TopRight;
		}else if(desc == "BottomLeft"){
			DisplayLocation = NoticeAppearanceLocation.BottomLeft;
		}else if(desc == "BottomCenter"){
			DisplayLocation = NoticeAppearanceLocation.BottomCenter;
		}else if(desc == "BottomRight"){
			DisplayLocation = NoticeAppearanceLocation.BottomRight;
		}else if(desc == "CenterLeft"){
			DisplayLocation = NoticeAppearanceLocation.CenterLeft;
		}else if(desc == "CenterRight"){
			DisplayLocation = NoticeAppearanceLocation.CenterRight;
		}else if(desc == "Centered"){
			DisplayLocation = NoticeAppearanceLocation.Centered;
		}
	}
}
