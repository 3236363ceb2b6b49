using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Records the randomly chosen portrait parts so that the same face can be rebuilt in another view
/// with Clone.
/// </summary>
public class ImageConfig
{
    public int back;
    public int front;
    public Color32 color1;
    public int five;
    public Color32 color2;
    public ImageConfig(int Back, int Front, Color32 Color1, int Five, Color32 Color2)
    {
        back = Back;
        front = Front;
        color1 = Color1;
        five = Five;
        color2 = Color2;
    }
}
public class ImageInf : MonoBehaviour
{
    public Image backHairs;
    public Image frontHairs;
    public Image fiveSenses;
    public GameObject image;
    /// <summary>
    /// Integer Random.Range excludes the maximum, so each part index is 1 to 6; the sprite assets
    /// must exist under those names.
    /// </summary>
    public ImageConfig Randomlize()
    {
        image.SetActive(true);
        int backHairsIndex = Random.Range(1, 7);
        backHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/BackHairs/BackHairs" + backHairsIndex));

        int frontHairsIndex = Random.Range(1, 7);
        frontHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FrontHairs/FrontHairs" + frontHairsIndex));

        // The back and front hair share one colour so the portrait matches; the face gets its own
        // colour.
        Color32 hairsColor = RandomColor();
        backHairs.color = hairsColor;
        frontHairs.color = hairsColor;
        int fiveSensesIndex = Random.Range(1, 7);
        fiveSenses.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FiveSenses/FiveSenses" + fiveSensesIndex));

        Color32 fiveSensesColor = RandomColor();
        fiveSenses.color = fiveSensesColor;

        return new ImageConfig(backHairsIndex, frontHairsIndex, hairsColor, fiveSensesIndex, fiveSensesColor);
    }
    /// <summary>
    /// Redraws a portrait from a stored config and produces the same look without new random rolls.
    /// </summary>
    public void Clone(ImageConfig imageConfig)
    {
        image.SetActive(true);
        backHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/BackHairs/BackHairs" + imageConfig.back));
        frontHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FrontHairs/FrontHairs" + imageConfig.front));
        backHairs.color = imageConfig.color1;
        frontHairs.color = imageConfig.color1;
        fiveSenses.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FiveSenses/FiveSenses" + imageConfig.five));
        fiveSenses.color = imageConfig.color2;
    }
    /// <summary>
    /// Channels are 100 to 254, which keeps colours light; alpha is always opaque.
    /// </summary>
    private Color32 RandomColor()
    {
        byte r = (byte)Random.Range(100, 255);
        byte g = (byte)Random.Range(100, 255);
        byte b = (byte)Random.Range(100, 255);
        return new Color32(r, g, b, 255);
    }
}
