/*
 * Runs a draggable bottle tool. A press raises its sprite depth, starts particles, shows the arrow
 * and makes the face smile for a while. Dropping it on the object named like colName ends the drag
 * and starts a timed chain through Invoke: the bottle glides into place, loses its cap and tilts,
 * then a drop appears and fades with sparkles and sound. Finally the bottle tilts back, the face
 * smiles and the object tagged Level1 is told "magicBottle". Each step runs one second after the
 * one before it, so the chain lasts about four seconds.
 */
using UnityEngine;

public class MagicBottleController : MonoBehaviour {

    public GameObject magicBottleArrow;
    public GameObject colName;
    public GameObject magicDrop;
    public GameObject faceExpression;
    public Vector3 pos;
    public GameObject magicSparkles;
    public GameObject magicParticles;

	void OnTriggerEnter (Collider col) {

        // The match is by name alone, so any collider whose GameObject has the same name as
        // colName starts the sequence.
        if (col.name == colName.name)
        {
            // The release handler also runs here, so depth, particles, arrow and face are reset
            // before the sequence starts.
            MagicBottleReleased();
            magicBottleArrow.SetActive(false);

            // With the bottle's own collider off, further contacts cannot start the chain a second
            // time.
            transform.collider.enabled = false;

            transform.GetComponent<UIDragObject>().mPressed = false;
            transform.GetComponent<UIDragObject>().enabled = false;

            // Setting inUse and cancelling ShowNormalSprite stops ToolController from changing the
            // sprite during the sequence. ToolFunctionDone clears inUse again.
            transform.GetComponent<ToolController>().inUse = true;
            transform.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
            transform.GetComponent<ToolController>().enabled = false;

            // Index 1 needs at least two TweenPosition components on this object. Starting from
            // localPosition makes the bottle glide from where it was dropped rather than jump.
            transform.GetComponents<TweenPosition>()[1].from = transform.localPosition;
            transform.GetComponents<TweenPosition>()[1].PlayForward();

            Invoke("PlayCapAnimation", 1);
        }
	}

    void PlayCapAnimation()
    {
        transform.GetComponent<UISprite>().spriteName = "toner_botel_without_cap";
        transform.GetComponent<UISprite>().MakePixelPerfect();

        // The sprite swap and the start of the tilt happen in the same frame.
        PlayRotationAnimation();
    }
    void PlayRotationAnimation()
    {
        transform.GetComponent<TweenRotation>().PlayForward();
        Invoke("ShowMagicDrop", 1f);
    }
    void ShowMagicDrop()
    {
        magicDrop.SetActive(true);
        Invoke("HideBottleAndDrop", 1f);
    }
    void HideBottleAndDrop()
    {
        Singleton<SoundManager>.Instance.PlayWaterDropSound();
        Singleton<SoundManager>.Instance.PlaySparkleSound();
        magicSparkles.SetActive(true);
        magicDrop.GetComponent<TweenAlpha>().PlayForward();
        colName.SetActive(false);
        // Playing the tween in reverse returns the bottle from the tilt started in
        // PlayRotationAnimation.
        transform.GetComponent<TweenRotation>().PlayReverse();
        Invoke("ToolFunctionDone", 1f);
    }
    void ToolFunctionDone()
    {
        transform.GetComponent<ToolController>().inUse = false;
        transform.GetComponent<ToolController>().OnPress(false);
        ShowSmilyFace();
        // Let the Level1 script know that a tool has been used to fix face
        GameObject.FindGameObjectWithTag("Level1").SendMessage("ToolsUtilizationDone", "magicBottle", SendMessageOptions.DontRequireReceiver);
    }
    void ShowSmilyFace()
    {
        faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
        // The smile lasts 2.5 seconds before the face turns sad again.
        Invoke("ShowSadFaceExpression", 2.5f);
    }
    void ShowSadFaceExpression()
    {
        faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
    }
    public void MagicBottlePressed()
    {
        // Depth 7 while held and 6 after release lifts the bottle above other sprites while it is
        // being used.
        transform.GetComponent<UISprite>().depth = 7;
        magicParticles.particleEmitter.emit = true;
        magicBottleArrow.SetActive(true);
        faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
        // If the bottle is released within 3 seconds, the face turns sad at once, and this pending
        // call sets sad again later.
        Invoke("ShowSadFaceExpression", 3f);
    }
    public void MagicBottleReleased()
    {
        transform.GetComponent<UIDragObject>().enabled = false;
        transform.GetComponent<UISprite>().depth = 6;
        magicParticles.particleEmitter.emit = false;
        magicBottleArrow.SetActive(false);
        ShowSadFaceExpression();
    }
}
