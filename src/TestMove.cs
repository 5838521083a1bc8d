/*
 * Moves obj1 along its local down each frame by translation and obj2 along its local down through
 * a velocity set once, both at speed, logging their heights and gap.
 */
using UnityEngine;

public class TestMove : MonoBehaviour
{
    public Transform obj1;
    public Transform obj2;
    public Rigidbody2D obj2Rig;
    float speed = 3f;


    void Start()
    {
        obj2Rig.velocity = -obj2.up * speed;
    }

    void Update()
    {

        obj1.Translate(Vector3.down * Time.deltaTime * speed);
        Debug.Log(" obj1Y : "+obj1.position.y+"/    obj2Y : "+obj2.position.y+" / deltaY : "+(obj1.position.y - obj2.position.y)+"");
    }
}
