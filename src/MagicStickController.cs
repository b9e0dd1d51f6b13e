/*
 * Runs a draggable stick tool that can be locked. If LockUnlockItems reports it locked, a press
 * cancels the drag and opens the minigame popup. Otherwise the press shows the arrow and particles
 * and makes the face smile. Dropping the stick on the object named like colName disables both
 * colliders and dragging, then glides the stick into place. One second later a third TweenPosition
 * plays, and one second after that the body texture is swapped, the face smiles and Level1 is told
 * "magicStick".
 */
using UnityEngine;

public class MagicStickController : MonoBehaviour {
    public GameObject magicStickArrow;
    public GameObject faceExpression;
    public GameObject colName;
    public GameObject body;   
    public Vector3 pos;
    public GameObject particles;
    public GameObject footParticles;
	
	void OnTriggerEnter (Collider col) {
        // The match is by name alone, as with the bottle.
        if (col.name == colName.name)
        {
            Singleton<SoundManager>.Instance.PlayLongSparkleSound();

            // Foot particles keep emitting until ToolApplyDone turns them off.
            footParticles.particleEmitter.emit = true;
            
            // Lock the collider and the UIDragObject script
            col.enabled = false;

            // Both the target's collider and this one are disabled, so neither can trigger again.
            transform.collider.enabled = false;

            transform.GetComponent<UIDragObject>().mPressed = false;
            transform.GetComponent<UIDragObject>().enabled = false;

            // Setting inUse and cancelling ShowNormalSprite stops ToolController from changing the
            // sprite during the sequence. ToolApplyDone clears inUse again.
            transform.GetComponent<ToolController>().inUse = true;
            transform.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
            transform.GetComponent<ToolController>().enabled = false;

            // Move the magic stick from whete dragged to correct position            
            transform.GetComponents<TweenPosition>()[1].from = transform.localPosition;
            // Index 1 needs at least two TweenPosition components on this object.
            transform.GetComponents<TweenPosition>()[1].PlayForward();
            Invoke("ShowMagicAnimation", 1f);
            // Cancelling the sad-face call that MagicStickPressed scheduled keeps the face from
            // turning sad during the sequence.
            CancelInvoke("ShowSadFaceExpression");
           
        }
	}
    void ShowMagicAnimation()
    {
        // Index 2 needs a third TweenPosition component.
        transform.GetComponents<TweenPosition>()[2].PlayForward();
        Invoke("ToolApplyDone",1f);
    }
    void ToolApplyDone()
    {
        // Set the normal body image (Level1/correct_body)
        body.GetComponent<UITexture>().mainTexture = Resources.Load("Level1/correct_body") as Texture;
        // If the resource is missing or is not a Texture, the "as" cast gives null.
        body.GetComponent<UITexture>().MakePixelPerfect();
        transform.GetComponent<ToolController>().inUse = false;

        transform.GetComponent<ToolController>().OnPress(false);
        footParticles.particleEmitter.emit = false;
        // No timer is scheduled here, so the smile stays, unlike the bottle's 2.5 second smile.
        ShowSmilyFace();
        // Let the Level1 script know that a tool has been used to fix face
        GameObject.FindGameObjectWithTag("Level1").SendMessage("ToolsUtilizationDone", "magicStick", SendMessageOptions.DontRequireReceiver);       
    }
    void ShowSmilyFace()
    {
        faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
    }
    void ShowSadFaceExpression()
    {
        faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
    }
    public void MagicStickPressed()
    {
        LockUnlockItems lockScript = transform.GetComponent<LockUnlockItems>();
        // When the stick is locked, the press is undone and no arrow or particles are shown.
        if (lockScript.isLocked)
        {
            transform.GetComponent<UIDragObject>().mPressed = false;
            transform.GetComponent<ToolController>().OnPress(false);
            // The minigame level index is set before the popup is pushed, so the popup can read
            // it.
            Singleton<GameManager>.Instance.minigameLevelIndex = 0;
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MinigamePopUp);
        }
       else
        {
            transform.GetComponent<UISprite>().depth = 7;
            particles.particleEmitter.emit = true;            
            magicStickArrow.SetActive(true);
            faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
            faceExpression.GetComponent<UISprite>().MakePixelPerfect();
            // If the stick is dropped on the target before this timer runs, OnTriggerEnter cancels
            // the call.
            Invoke("ShowSadFaceExpression", 3f);
        }

        
    }
    public void MagicStickReleased()
    {
        // Unlike OnTriggerEnter, releasing does not disable the collider, so the stick can still
        // hit the target.
        transform.GetComponent<UIDragObject>().enabled = false;
        transform.GetComponent<UISprite>().depth = 6;
        particles.particleEmitter.emit = false; 
        magicStickArrow.SetActive(false);
        ShowSadFaceExpression();
    }
}
