/*
 * Component whose empty Start and Update give it no behaviour.
 */
using UnityEngine;

public class ImageScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }
}
