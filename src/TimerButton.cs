/*
 * From each enable, fills a slider over duration seconds while the label shows the whole seconds
 * left. OnValueChanged, once the slider is full, enables the button and sends it a simulated
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TimerButton : MonoBehaviour {

    public float duration;
    public Text text;
    public Slider slider;
    Button button;
    string label;

    void Awake()
    {
        label = text.text;
    }

    private void OnEnable()
    {
        button = GetComponent<Button>();
        slider.maxValue = duration;
        slider.value = 0;
    }

    void Update ()
    {
        // Slider clamps to maxValue, so the value lands exactly on duration, and the equality test
        // in OnValueChanged depends on that.
        slider.value += Time.deltaTime;
        text.text = label + (duration - slider.value).ToString("0");
    }

    public void OnValueChanged()
    {
        if (slider.value == slider.maxValue)
        {
            Debug.Log("test");
            button.interactable = true;
            ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }
    }
}
