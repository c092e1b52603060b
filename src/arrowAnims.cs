using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class arrowAnims : MonoBehaviour {
    public float xDelta;

    float animDuration = 1f;
    Image theArrow;
    public bool EndToPos = true;
    Color endColor;
    Color beginColor;
    Vector3 startingPos;


    void Awake()
    {
        startingPos = transform.localPosition;
        theArrow = GetComponent<Image>();
        beginColor = theArrow.color;
        // beginColor is the image colour with zero alpha and endColor is the original, giving the
        // fade range.
        beginColor.a = 0;
        endColor = theArrow.color;
    }

    void OnEnable()
    {
        // Slides xDelta along x, ending at the start position with EndToPos, else beginning there,
        // while fading in from transparent.
        transform.localPosition = EndToPos ? startingPos - Vector3.right * xDelta : startingPos;
        transform.DOLocalMoveX(EndToPos ? startingPos.x : startingPos.x + xDelta, animDuration);
        theArrow.color = beginColor;
        theArrow.DOColor(endColor, animDuration);
    }

    void OnDisable()
    {
        // Kills running tweens so none keep acting on the hidden object.
        transform.DOKill();
        theArrow.DOKill();
    }
}
