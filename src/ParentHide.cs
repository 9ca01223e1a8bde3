/*
 * Deactivates its GameObject once it reaches world y -18 or lower, checked every physics step.
 */
using UnityEngine;

public class ParentHide : MonoBehaviour
{
    public ParentHide()
    {
    }

    private void FixedUpdate()
    {
        if (transform.position.y <= -18.0f)
        {
            gameObject.SetActive(false);
        }
    }
}
