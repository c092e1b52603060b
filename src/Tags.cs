/*
 * Shared enums: a white/black color type and item types numbered 0–2, plus previewSwitcher at 100.
 */
using UnityEngine;

public class Tags
{
    public Tags()
    {
    }

    public enum ColorType
    {
        White,
        Black

    }


    public enum ItemTypes
    {
        empty,
        cube,
        spikes,
        previewSwitcher = 100
    }


}
