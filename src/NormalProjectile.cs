using UnityEngine;

public class NormalProjectile : MonoBehaviour
{
    private Vector3 m_direction;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += m_direction * Time.deltaTime;
    }

    public void FireProjectile(GameObject launcher, GameObject target)
    {
        // This gives a unit vector, so (0,0,0) to (3,4,0) becomes (0.6,0.8,0). Identical positions
        // give a zero vector.
        m_direction = (target.transform.position - launcher.transform.position).normalized;
    }
}
