/*
 * Passes a LoadMessages value to onCloudLoadingDone subscribers; CloudLoad returns the default
 * GeneralProperties.
 */
using UnityEngine;

public class CloudSaveManager : ICloudSave<GeneralProperties>
{
	public event CloudLoadingDone onCloudLoadingDone;
	public void TriggerCloudLoadingDoneEvent( LoadMessages errorMessage)
	{
		// The null check skips raising the event when nobody has subscribed.
		if(onCloudLoadingDone != null)
		{
			onCloudLoadingDone(errorMessage);
		}
	}

    public void CloudSave( GeneralProperties dataToSave)
    {
    }

    public GeneralProperties CloudLoad()
    {
        return default(GeneralProperties);
    }
	
}
