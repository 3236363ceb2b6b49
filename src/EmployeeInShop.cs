/*
 * Shows one shop slot's rolled abilities, salary and portrait; Clear blanks them and hides the
 * portrait after that slot is hired.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmployeeInShop : MonoBehaviour
{
    public ImageInf imageInf;
    public Text ability1;
    public Text ability2;
    public Text ability3;
    public Text ability4;
    public Text salary;
    public void Clear()
    {
        imageInf.image.SetActive(false);
        ability1.text = "";
        ability2.text = "";
        ability3.text = "";
        ability4.text = "";
        salary.text = "";
    }
}
