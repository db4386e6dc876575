/*
 * UITweener subclasses that each blend a float linearly from "from" to "to" by the tween's factor
 * and write it to one target. The targets are the static snow and lightmap blend values on
 * BindLightingMap, a light's intensity, a particle system's emission rate, a sprite's fill amount
 * and a wind zone's main strength.
 */
using UnityEngine;

public class TweenSnow : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // A factor of 0 gives from and 1 gives to; from 0 to 2 at factor 0.25 gives 0.5.
        BindLightingMap.Snow = from * (1.0f - factor) + to * factor;
    }
}

public class TweenLM : UITweener
{
    public Light MainLight;
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // A static value, so every TweenLM writes the same shared blend.
        BindLightingMap.LMLerp = from * (1.0f - factor) + to * factor;
    }
}
public class TweenLight : UITweener
{
    public Light light;
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        light.intensity = from * (1.0f - factor) + to * factor;
    }
}
public class TweenPartical : UITweener
{
    public ParticleSystem particle;
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Runs each tween update, overwriting any rate set elsewhere for as long as the tween
        // plays.
        particle.emissionRate = from * (1.0f - factor) + to * factor;
    }
}
public class TweenFillAmount : UITweener
{
    public UISprite UiSprite;
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UiSprite.fillAmount = from * (1.0f - factor) + to * factor;
    }
}
public class TweenWindoZone : UITweener
{
    public WindZone zone;
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Changes only the main wind strength; the zone's other settings are left as they are.
        zone.windMain = from * (1.0f - factor) + to * factor;
    }
}
