/*
 * Slides a loading graphic across the popup camera's view in two halves that the caller drives.
 * LoadPrefab instantiates the prefab, parks it just off-screen on the starting side and tweens it
 * to x 0 at the camera's height, naming MakePositiveTransition on this GameObject for the tween's
 * end so that onPositiveTransitionDone fires. ContinueInterfaceTransition then tweens it off the
 * opposite side, and MakeNegativeTransition raises onNegativeTransitionDone and destroys it. Both
 * halves share dir, tween, loadingPrefab and the half sizes set in LoadPrefab, so LoadPrefab must
 * run first.
 */
using UnityEngine;


public class LoadingAnimationManager : MonoBehaviour, ILoadingAnimation {

    public event PositiveTransitionDone onPositiveTransitionDone;
    public event NegativeTransitionDone onNegativeTransitionDone;

    private ITweenAnimation tween;
    private GameObject loadingPrefab;
    /// <summary>
    /// Direction after Default has been resolved; GetFinalPositionTween switches on it so the exit
    /// leaves on the side opposite the entry.
    /// </summary>
    private LoadingDirection dir;
    private float textureDimensionX;
    private float textureDimensionY;

    /// <summary>
    /// Seconds for each of the two tweens, so the two moves alone take 1 s in total.
    /// </summary>
    private float  timeForTween = 0.5f;

    public void TriggerPositiveTransitionDoneEvent()
    {
        if (onPositiveTransitionDone != null) onPositiveTransitionDone();
    }
    public void TriggerNegativeTransitionDoneEvent()
    {
        if (onNegativeTransitionDone != null) onNegativeTransitionDone();
    }

    public void LoadPrefab(string graphicForLoad, LoadingDirection direction)
    {
        // Default defers to GameManager's defaultDirection; any other value is used as given.
        if (direction == LoadingDirection.Default)
            dir = Singleton<GameManager>.Instance.defaultDirection;
        else dir = direction;

        tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
        // Prefabs are looked up under the Loading resources folder, e.g. graphicForLoad "Swipe"
        // loads "Loading/Swipe".
        loadingPrefab = Instantiate(Resources.Load("Loading/" + graphicForLoad)) as GameObject;
        SpriteRenderer sprR;
        // Every loading prefab needs a child named LoadingBackground with a SpriteRenderer,
        // because its bounds size both the start offset and the exit distance.
        sprR = loadingPrefab.transform.FindChild("LoadingBackground").GetComponent<SpriteRenderer>();
        // Half of the sprite's world size, which already includes the root scale. For example,
        // bounds 10 wide give 5, the offset that puts the sprite just off-screen.
        textureDimensionX = sprR.bounds.size.x / 2;
        textureDimensionY = sprR.bounds.size.y / 2;
        // Each case takes the midpoint of the starting screen edge in popup-camera world space and
        // pushes the root outward by half the sprite's size, so a sprite centred on the root sits
        // just past that edge. For example, a bottom edge at y -5 with a half height of 3 gives y
        // -8. A direction without a case keeps the spawn position.
        switch (dir)
        {
            case LoadingDirection.BottomToTop://pozitionare in partea de jos a popupului
                {
                    loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld(new Vector2(Screen.width / 2, 0), CameraManager.popupCamera);
                    loadingPrefab.transform.position = new Vector3(loadingPrefab.transform.position.x, loadingPrefab.transform.position.y - textureDimensionY, loadingPrefab.transform.position.z);
                }
                break;
            case LoadingDirection.TopToBottom:
                {
                    loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld(new Vector2(Screen.width / 2, Screen.height), CameraManager.popupCamera);
                    loadingPrefab.transform.position = new Vector3(loadingPrefab.transform.position.x, loadingPrefab.transform.position.y + textureDimensionY, loadingPrefab.transform.position.z);                    
                }
                break;
            case LoadingDirection.LeftToRight:
                {
                    loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld(new Vector2(0, Screen.height / 2), CameraManager.popupCamera);
                    loadingPrefab.transform.position = new Vector3(loadingPrefab.transform.position.x - textureDimensionX, loadingPrefab.transform.position.y, loadingPrefab.transform.position.z);
                }
                break;
            case LoadingDirection.RightToLeft:
                {
                    loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld(new Vector2(Screen.width, Screen.height / 2), CameraManager.popupCamera);
                    loadingPrefab.transform.position = new Vector3(loadingPrefab.transform.position.x + textureDimensionX, loadingPrefab.transform.position.y, loadingPrefab.transform.position.z);
                }
                break;             
        }
        //miscam pozitia la pozitia de mijloc iar dupa care miscam inapoi in afara ecrasnului   
        tween.MakeTween(MoveTween.MoveTo, loadingPrefab, 0.0f, CameraManager.popupCamera.transform.position.y, 0.0f, timeForTween, iTween.EaseType.linear, false, "MakePositiveTransition", this.gameObject, 0.0f, string.Empty);
    }
    public void StartInterfaceTransition(string graphicForLoad, LoadingDirection direction)
    {
        LoadPrefab(graphicForLoad, direction);
    }

    /// <summary>
    /// Exit targets lie a full sprite size past the centre point on the far side: camera y plus or
    /// minus twice the half height, or x plus or minus twice the half width. With a sprite 10 wide,
    /// LeftToRight goes from x 0 to x 10. Each case names MakeNegativeTransition on this GameObject
    /// for the tween's end.
    /// </summary>
    void GetFinalPositionTween()
    {
        switch (dir)
        {
            case LoadingDirection.BottomToTop://pozitionare in partea de jos a popupului
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, 0.0f, CameraManager.popupCamera.transform.position.y + textureDimensionY * 2, 0.0f, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0.0f, string.Empty);
                break;
            case LoadingDirection.TopToBottom:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, 0.0f, CameraManager.popupCamera.transform.position.y - textureDimensionY * 2, 0.0f, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0.0f, string.Empty);
                break;
            case LoadingDirection.LeftToRight:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, textureDimensionX * 2, CameraManager.popupCamera.transform.position.y, 0.0f, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0.0f, string.Empty);
                break;
            case LoadingDirection.RightToLeft:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, -textureDimensionX * 2, CameraManager.popupCamera.transform.position.y, 0.0f, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0.0f, string.Empty);
                break;
        }
    }

    public void ContinueInterfaceTransition()
    {
        GetFinalPositionTween();
    }


    void MakePositiveTransition()
    {
        TriggerPositiveTransitionDoneEvent();
    }

    /// <summary>
    /// The event is raised before Destroy, so listeners can still see the graphic, and Unity delays
    /// the actual destruction until the end of the frame.
    /// </summary>
    void MakeNegativeTransition()
    {
        TriggerNegativeTransitionDoneEvent();
        Destroy(loadingPrefab);

    }
}
