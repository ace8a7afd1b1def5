/*
 * Loads a clip from Resources under "Sounds/", plays it through ScenarioUtils with the given
 * volume and speed, and sends startEvent. It then counts the clip's length in updates before
 * sending finishEvent and finishing. A clip that fails to load finishes the action at once with no
 * events.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Audio")]
  public class PlayAudioClip : FsmStateAction
  {
    public FsmString clipName;
    public FsmEvent startEvent;
    public FsmEvent finishEvent;
    public FsmFloat volume = 1.0f;
    public FsmFloat speed =  1.0f;

    private float length;
    private float time;

    public override void OnEnter()
    {
      AudioClip clip = Resources.Load("Sounds/"+clipName.Value) as AudioClip;
      
      if (clip == null)
      {
        this.Finish();
        return;
      }
      
      length = clip.length;
      time = 0f;

      ScenarioUtils.PlaySound(clip,volume.Value, speed.Value);
      
      Fsm.Event(startEvent);
    }

    public override void OnUpdate()
    {
      time += Time.deltaTime;
      // Elapsed time is measured against the clip's own length, independent of the speed passed to
      // PlaySound.
      if (time > length)
      {
        if(finishEvent != null)
          Fsm.Event(finishEvent);

        Finish();
      }
    }
  }
}
