/*
 * Keeps this object under the object tagged Player. Each frame it copies that object's x and z
 * position and its y rotation, and leaves its own height and its x and z rotation unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Shadow1 : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform Car;

    public virtual void Start()
    {
        Car = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void Update()
    {
        UnityEngine.Vector3 temp_Vector3;
        float temp_number;
        temp_number = Car.position.x;
        temp_Vector3 = transform.position;
        // Unity returns position as a struct copy, so the copy is edited and then written back
        // whole.
        temp_Vector3.x = temp_number;
        transform.position = temp_Vector3;
        temp_number = Car.position.z;
        temp_Vector3 = transform.position;
        temp_Vector3.z = temp_number;
        transform.position = temp_Vector3;
        temp_number = Car.eulerAngles.y;
        temp_Vector3 = transform.eulerAngles;
        temp_Vector3.y = temp_number;
        transform.eulerAngles = temp_Vector3;
    }

    public virtual void Main()
    {
    }

}
