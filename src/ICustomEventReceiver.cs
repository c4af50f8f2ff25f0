/// <summary>
/// Takes named custom events, checks its subscriptions, and registers or unregisters itself.
/// </summary>
public interface ICustomEventReceiver
{
	void CheckForIllegalCustomEvents();
	void ReceiveEvent(string customEventName);
	bool SubscribesToEvent(string customEventName);
	
	void RegisterReceiver();
	void UnregisterReceiver();
}
