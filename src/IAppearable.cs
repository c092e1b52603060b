/*
 * Four hooks an implementer provides around entering and leaving, split into Do and Has variants.
 */
using UnityEngine;

public interface IAppearable {
    void DoEnter();
    void DoLeave();
    void HasEnter();
    void HasLeave();
}
