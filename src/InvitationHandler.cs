/*
 * Shows a pause-inducing panel naming the inviter when the multiplayer manager holds an invitation
 * not set to auto-accept, checked at Start and on InvitationReceived. Accept and Reject forward to
 * the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvitationHandler : MonoBehaviour
{
    public Image panel;
    public Text from;

    void Start()
    {
        if (AppManagers.Multi().currentInvitation!=null && !AppManagers.Multi().shouldAutoAcceptInvitation)
        {
           ShowInvitation();
        }
    }

    public void InvitationReceived()
    {
        if (AppManagers.Multi().currentInvitation != null &&  !AppManagers.Multi().shouldAutoAcceptInvitation)
        {
            ShowInvitation();
        }
    }

    public void ShowInvitation()
    {
        AppManagers.Scene().PauseWorkflow(true);
        panel.gameObject.SetActive(true);
        from.text = "From: " + AppManagers.Multi().currentInvitation.Inviter.DisplayName;

    }

    public void Accept()
    {
        AppManagers.Multi().AcceptInvitation();
    }

    public void Reject()
    {
        AppManagers.Multi().RejectInvitation();
        // Only rejection hides the panel here.
        panel.gameObject.SetActive(false);
    }
}
