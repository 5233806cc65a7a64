using UnityEngine;

public class AxisRotator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Angles are degrees per frame, not per second, so speed follows frame rate.
        transform.Rotate(AngleX, AngleY, AngleZ);


    }

    public float AngleX;
    public float AngleY;
    public float AngleZ;




}
