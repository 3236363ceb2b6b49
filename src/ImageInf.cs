/*
 * Builds a portrait from back hair, front hair and face layers. Randomlize picks sprite indices
 * and light colours, applies them and returns an ImageConfig. Clone replays that config, so shop
 * slots and project members show the same face as the employee.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Holds the indices and colours needed to rebuild one portrait.
/// </summary>
public class ImageConfig
{
    public int back;
    public int front;
    public Color32 hairsColor;
    public int fiveSenses;
    public Color32 fiveSensesColor;
    public ImageConfig(int Back, int Front, Color32 HairsColor, int FiveSenses, Color32 FiveSensesColor)
    {
        back = Back;
        front = Front;
        hairsColor = HairsColor;
        fiveSenses = FiveSenses;
        fiveSensesColor = FiveSensesColor;
    }
}
public class ImageInf : MonoBehaviour
{
    public Image backHairs;
    public Image frontHairs;
    public Image fiveSenses;
    public GameObject image;
    public ImageConfig Randomlize()
    {
        image.SetActive(true);
        // The upper bound is exclusive, so indices run 1 to 6 and select sprites by name suffix.
        int backHairsIndex = Random.Range(1, 7);
        backHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/BackHairs/BackHairs" + backHairsIndex));

        int frontHairsIndex = Random.Range(1, 7);
        frontHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FrontHairs/FrontHairs" + frontHairsIndex));

        Color32 hairsColor = RandomColor();
        backHairs.color = hairsColor;
        frontHairs.color = hairsColor;
        int fiveSensesIndex = Random.Range(1, 7);
        fiveSenses.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FiveSenses/FiveSenses" + fiveSensesIndex));

        Color32 fiveSensesColor = RandomColor();
        fiveSenses.color = fiveSensesColor;

        return new ImageConfig(backHairsIndex, frontHairsIndex, hairsColor, fiveSensesIndex, fiveSensesColor);
    }
    public void Clone(ImageConfig imageConfig)
    {
        image.SetActive(true);
        backHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/BackHairs/BackHairs" + imageConfig.back));
        frontHairs.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FrontHairs/FrontHairs" + imageConfig.front));
        backHairs.color = imageConfig.hairsColor;
        frontHairs.color = imageConfig.hairsColor;
        fiveSenses.sprite = Instantiate(Resources.Load<Sprite>("Art/CharacterDetails/FiveSenses/FiveSenses" + imageConfig.fiveSenses));
        fiveSenses.color = imageConfig.fiveSensesColor;
    }
    private Color32 RandomColor()
    {
        // Channels are 100 to 254 with full alpha, so colours are never dark or transparent.
        byte r = (byte)Random.Range(100, 255);
        byte g = (byte)Random.Range(100, 255);
        byte b = (byte)Random.Range(100, 255);
        return new Color32(r, g, b, 255);
    }
}
