/*
 * Writes the application version, with a leading v, into the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_版本号 : UIBase
{
    private void Start()
    {
        GetComponent<Text>().text = "v" + Application.version;
    }

}
