using UnityEngine;
using UnityEngine.UI;

public class FeuDArtifice : MonoBehaviour
{
    public ParticleSystem boom;



    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Any collider entering turns the particles on, not only the player, and nothing here
        // turns them off.
        boom.gameObject.SetActive(true);
    }
}
