/*
 * Broadcasts a Show stamp action carrying the On flag through Messenger, then finishes. The
 * broadcast happens only when that event type has an entry in the event table.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  public class InvisibleMage : FsmStateAction
  {
    public FsmBool On;
    
    public override void OnEnter()
    {
      if (Messenger.eventTable.ContainsKey(AppState.EventTypes.cpStampAction))
        Messenger.Broadcast(AppState.EventTypes.cpStampAction, CPStampAction.Show, On.Value);
      Finish();
    }
  }
}
