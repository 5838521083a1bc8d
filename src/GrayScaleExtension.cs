using UnityEngine.UI;

/// <summary>
/// Grays out an image through the _EffectAmount of its own material copy.
/// </summary>
public static class GrayScaleExtension
{
    public static void InitGrayScale(Image image)
    {
        image.material = UnityEngine.Object.Instantiate(image.material);
    }

    public static void SetGrayScale(Image image, bool isGray)
    {
        image.materialForRendering.SetFloat("_EffectAmount", isGray ? 1 : 0);
    }
}
