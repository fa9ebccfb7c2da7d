using UnityEngine;

public class MainToken : MonoBehaviour
{
    public Sprite[] faces;
    public Sprite back;
    public int faceIndex;
    public bool matched;
    public SpriteRenderer spriteRenderer;

    private GameControl gameControl;

    public void Set(GameControl control, int index)
    {
        gameControl = control;
        faceIndex = index;
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = back;
    }

    private void OnMouseDown()
    {
        // GameControl.inAnimation marks the second before unmatched cards flip back: a click then
        // would spoil the two face slots.
        if (matched == false && GameControl.inAnimation == false)
        {
            gameControl.TurnCard(this);
        }
    }
}
