/*
 * Scrolls the object down at the platform's block speed each frame and destroys it once it falls
 * below y -10.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour
{
    private void Update()
    {
        transform.Translate(new Vector3(0, -PlatfromController._instance.blockMoveSpeed * Time.deltaTime, 0));
        if(transform.position.y < -10)
        {
            Destroy(gameObject);
        }
    }
}
