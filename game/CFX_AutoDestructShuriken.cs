/*
 * Every half second after being enabled, checks whether the particle system or its children are
 * still alive; once all have finished it destroys the object unless OnlyDeactivate is set.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    private void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    System.Collections.IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                }
                else
                    Destroy(gameObject);
                // The polling stops after the first finished check.
                break;
            }
        }
    }
}
