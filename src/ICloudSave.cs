/*
 * Cloud storage for a value of type T, raising a completion event when loading ends.
 */
using UnityEngine;

public interface ICloudSave<T> {
	event CloudLoadingDone onCloudLoadingDone;
	void TriggerCloudLoadingDoneEvent(LoadMessages errorMessage);
	void CloudSave (T dataToSave);
	T CloudLoad ();
}
