using UnityEngine;

/// <summary>
/// Interface for sending any <see cref="TapjoyEvent"/>
/// </summary>
public interface ITapjoyEvent 
{	
	/// <summary>
	/// Called when a <see cref="TapjoyEvent"/> has been successfully sent, 
	/// or fetched without content.
	/// </summary>
	/// <param name="tapjoyEvent">The Tapjoy event that was successfully sent.</param>
	/// <param name="contentIsAvailable">Determines whether the content for the event is available.</param>
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	
	/// <summary>
	/// Called when a <see cref="TapjoyEvent"/> has failed to send.
	/// </summary>
	/// <param name="tapjoyEvent">The Tapjoy event that could not be sent.</param>
	/// <param name="error">The error describing why the event failed to send.</param>
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
}
