using UnityEngine;

public class ReflectionProbeBehaviour : MonoBehaviour
{
    public GameObject target;
    public ReflectionProbe probe;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        probe.enabled = target.activeSelf;
    }
}
