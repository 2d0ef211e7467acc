/*
 * Rotates the object on each physics step. With local set, it turns about its own up axis using
 * rot_speed_x only and ignores the other two speeds. Otherwise all three speeds are applied as
 * degrees per second about the object's own axes.
 */
using UnityEngine;

public class RotateGameObject : MonoBehaviour
{
    public float rot_speed_x;
    public float rot_speed_y;
    public float rot_speed_z;
    public bool local;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (local)
            transform.RotateAroundLocal(Vector3.up, Time.fixedDeltaTime * rot_speed_x * Mathf.Deg2Rad);
        else 
            this.transform.Rotate(Time.fixedDeltaTime * new Vector3(rot_speed_x, rot_speed_y, rot_speed_z));
    }
}
