// Stand-in for the iTween plug-in's camera fade. Fading the screen is rendering, which is not rebuilt:
// it keeps the fade amount last asked for.
public static class iTween
{
    public static float fade;

    public static void CameraFadeAdd() { }

    public static void CameraFadeTo(float amount, float time) => fade = amount;
}
