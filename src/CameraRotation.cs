using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One instance sits on each edge panel; the GameObject name picks the direction, so renaming a
/// panel silently disables it.
/// </summary>
public class CameraRotation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    //Notre caméra qu'on bouge quand on touche nos touches
    public Camera myCamera;

    //Pour savoir quand la souris passe dessus un panel on utilise des booléan
    private bool isOver = false;

    //Quand on passe notre souris dessus il nous fait une rotation de la caméra vers la gauche ou le droit ou en haut ou en bas en fonction de notre panel
    public void Update()
    {
        if (isOver)
        {
            if (gameObject.name == "LeftSide")
            {
                // rotation.y is the quaternion component, not degrees; 0.38 is about sin(22.3°),
                // so yaw stops near ±45°.
                if (myCamera.transform.rotation.y > -0.38f)
                {
                    myCamera.transform.Rotate(0, -50 * Time.deltaTime, 0, Space.World);
                }
            }
            else if (gameObject.name == "RightSide")
            {
                if (myCamera.transform.rotation.y < 0.38f)
                {
                    myCamera.transform.Rotate(0, 50 * Time.deltaTime, 0, Space.World);
                }
            }
            else if (gameObject.name == "UpSide")
            {

                // Quaternion x again: -0.10 is about -11.5° of pitch upward, and 0 stops looking
                // down at the horizon.
                if (myCamera.transform.rotation.x > -0.10f)
                {
                    // Pitch uses Space.Self so it tilts around the camera's own right axis after
                    // yaw has turned it.
                    myCamera.transform.Rotate(-20 * Time.deltaTime, 0, 0, Space.Self);
                }
            }
            else if (gameObject.name == "DownSide")
            {

                if (myCamera.transform.rotation.x < 0.0f)
                {
                    myCamera.transform.Rotate(+30 * Time.deltaTime, 0, 0, Space.Self);
                }
            }
        }
    }
    //Pour savoir quand la souris quitte le panel
    public void OnPointerExit(PointerEventData pointerEventData)
    {
        isOver = false;
    }
    //Pour savoir quand la souris arrive sur le panel
    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        isOver = true;
    }
}
