/*
 * Concrete UI manager that adds nothing beyond UIManagerBase.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIManager : UIManagerBase
{
    public UIManager()
    {

    }
}
