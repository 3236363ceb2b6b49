/*
 * Hover panel that shows an employee's four abilities; SetPosition moves it to a world position
 * with z zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyPanel : MonoBehaviour
{
    public Text ability1;
    public Text ability2;
    public Text ability3;
    public Text ability4;
    public void SetPosition(float x, float y)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
    }
}
