/// <summary>
/// Save store for T in numbered slots, with string serialization, deletion and a loading-done
/// event.
/// </summary>
public interface ISave <T> {
	event LoadingDone onLoadingDone;
	void TriggerLoadingDoneEvent(LoadMessages errorMessage);
	void Save (T dataToSave, int saveNumber);
	void Delete (int saveNumber);
	T Load(int saveNumber);
	string SerializeProperties(T dataToSave);
	T DeserializeProperties(string content);	
}
