/*
 * Rises at moveSpeed units per second from spawn. Start waits afterSeconds before showing the
 * number text, so the label appears partway through the rise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinParticleManager : MonoBehaviour
{
    public TextMesh numberText;
    public float moveSpeed;
    public float afterSeconds;


    IEnumerator Start()
    {
        yield return new WaitForSeconds(afterSeconds);
        numberText.transform.gameObject.SetActive(true);
    }
    void Update()
    {
        transform.Translate(Vector3.up * (moveSpeed * Time.deltaTime));
    }
}
