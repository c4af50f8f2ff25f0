/*
 * Queues posted notices and shows them one at a time in posting order. Each frame, Update advances
 * the current notice's elapsed time and draws it until it reports it is done; on the frame after
 * that, it takes the next notice from the queue.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows posted notices one at a time, in order, driving each one's timing every frame.
/// </summary>
public class NoticeManager : MonoBehaviour {
	
	public static NoticeManager Instance;
	
	public NoticeItem DefaultItem;
	public int DefaultDuration = 3;
	public NoticeAppearanceLocation DefaultLocation = NoticeAppearanceLocation.TopCenter;
	public GUISkin defaultSkin;
	public AudioSource audioSource;
	public AchievementNoticeObject achievementNoticeObject;
	
	Queue<NoticeItem> notices = new Queue<NoticeItem>();
	NoticeItem current;
	
	void Awake() {
		Instance = this;
	}
	
	public void postNotice(NoticeItem item) {
		// Resetting on post lets a used item be shown again from its start.
		item.reset();
		notices.Enqueue(item);
	}
	
	void Update() {
		if (current == null) {
			if (notices.Count == 0)
				return;
			current = notices.Dequeue();
		}
		current.incrementElapsedTime();
		if (current.shouldContinueDisplaying())
			current.drawNotice();
		else
			current = null;
	}
}
