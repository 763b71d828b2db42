using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// <para>UI animation event</para>
/// <para>This attaches to an object that needs to delegate animation events.</para>
/// <para>This plays the clips of the Animation component of the object its attached to.</para>
/// </summary>
public class PBAUIAnimationEvent : MonoBehaviour {
    /// <summary>
    /// Done forwards the id as a plain int, so listeners compare it against these values cast to
    /// int.
    /// </summary>
    public enum ID {START, END};
    public bool disappearWhenIdle = false;
    public System.Action<int> done;

    /// <summary>
    /// This Calls to the delegate object
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void Done(int id) {
        if (done != null) {
            done(id);
        }
    }

    /// <summary>
    /// Plays the backward animation
    /// </summary>
    /// <param name="name">Name of the Animation.</param>
    public void PlayBackward(string name) {
        Animation anim = GetComponent<Animation>();
        if (anim == null) {
            return;
        }
        // Setting time to the clip's length and speed to -1 makes the clip play in reverse, from
        // its last frame back to its first.
        anim.GetComponent<Animation>()[name].time = anim.GetComponent<Animation>()[name].length;
        anim.GetComponent<Animation>()[name].speed = -1;
        anim.Play(name);
    }

    /// <summary>
    /// Plays the foward animation
    /// </summary>
    public void Play() {
        Animation anim = GetComponent<Animation>();
        if (anim == null) {
            return;
        }
        // Resetting time and speed here means a clip left reversed by PlayBackward plays forward
        // again from its start.
        anim.GetComponent<Animation>()[anim.clip.name].time = 0;
        anim.GetComponent<Animation>()[anim.clip.name].speed = 1;
        anim.Play();
    }

    /// <summary>
    /// Returns false when there is no Animation component.
    /// </summary>
    public bool isPlaying() {
        Animation anim = GetComponent<Animation>();
        if (anim == null) {
            return false;
        }
        return anim.isPlaying;
    }

    /// <summary>
    /// Plays the animation with the name specified.
    /// </summary>
    /// <param name="name">Name.</param>
    public void Play(string name)
    {
        Animation anim = GetComponent<Animation>();
        if (anim == null) {
            return;
        }
        anim.GetComponent<Animation>()[name].time = 0;
        anim.GetComponent<Animation>()[name].speed = 1;
        anim.Play(name);
    }
}
