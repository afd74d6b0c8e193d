using UnityEngine;

public class DotProduct : MonoBehaviour { 
    public Transform other;
        // Use this for initialization
        void Start () {
        }
        
        // Update is called once per frame
        void Update () { 

            Vector3 dirToOther = other.position - transform.position;
            // Positive means in front, negative behind; magnitude grows with distance to other.
            Debug.Log(Vector3.Dot(transform.TransformDirection(Vector3.forward), dirToOther));
        }
    }
