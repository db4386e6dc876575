/*
 * While pressed, sets the animator's "skill" flag and plays the particles; on release, it clears
 * the flag and stops them. OnPress is virtual, so subclasses can replace it.
 */
using UnityEngine;

public class wash : MonoBehaviour {

    public Animator anim;
    public ParticleSystem ps;

    public virtual void OnPress(bool pressed)
    {
        if (pressed)
        {
            anim.SetBool("skill", true);
            ps.Play();
        }
        else
        {
            anim.SetBool("skill", false);
            ps.Stop();
        }
    }
}
