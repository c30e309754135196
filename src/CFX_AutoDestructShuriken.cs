/*
 * Removes or hides its particle object once every particle, including those in child systems, has
 * died. A check runs every half second.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // This runs on each enable, so a hidden object that is activated again restarts the check.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        while (ps != null)
        {
            yield return new WaitForSeconds(0.5f);

            if (!ps.IsAlive(true))
            {
                // Deactivating keeps the object so it can be enabled and played again.
                if (OnlyDeactivate)
                    gameObject.SetActive(false);
                else
                    Destroy(gameObject);

                break;
            }
        }
    }
}
