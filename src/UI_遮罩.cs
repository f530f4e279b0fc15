/*
 * Overlay panel with no behavior of its own beyond the UIBase visibility flag and CanvasGroup
 * access.
 */
using UnityEngine;

public class UI_遮罩 : UIBase
{

}
