/*
 * Plays the take-off animation by reparenting the ship under an animated transform placed at its
 * position, then puts it back and returns the camera to in-game mode.
 */
using UnityEngine;

public class ShipAnimController : MonoBehaviour
{
    public Animator mAnimator;
    public Transform mOutAnimTransform;

    Transform mPreviousParent;

    // Use this for initialization
    void Start()
    {
        stopOutAnim();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must run before resetPlayer, which reads the parent stored here; world pose is kept on
    /// reparenting.
    /// </summary>
    public void startOutAnim()
    {
        mPreviousParent = transform.parent;

        SoundManager.INSTANCE.PlayShipDecollage();
        mOutAnimTransform.parent.position = transform.position;
        mOutAnimTransform.parent.up = transform.up;
        transform.SetParent(mOutAnimTransform, true);
        transform.forward = mOutAnimTransform.up;
        mAnimator.speed = 0.7f;
        mAnimator.Play("ExitPlanet");
    }

    public void stopOutAnim()
    {
        mAnimator.Play("Idle");
    }

    public void resetPlayer()
    {
        transform.SetParent(mPreviousParent, true);
        // The ship goes 10 units along the parent's y axis, facing along the parent's up.
        transform.localPosition = new Vector3(0, 10, 0);
        transform.forward = mPreviousParent.up;
        Camera.main.gameObject.GetComponent<CameraBehaviour>().SetInGame(true);
        mAnimator.Play("Idle");
    }
}
