using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// If Player is empty, the first object tagged Player is found and followed.
    /// </summary>
    public Transform Player;
    public Vector3 ConstantOffset;
    public float YGroundOffset;
    public float SmoothTime;

    private Vector3 velocity;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Player == null)
        {
            //search and find a player
            Player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        else
        {
            //player exist
            Vector3 targetPosition = Player.position + ConstantOffset + new Vector3(0f, YGroundOffset, 0f);
            // SmoothDamp reaches the offset target in about SmoothTime seconds; velocity carries
            // over between frames.
            Vector3 smoothedPosition = Vector3.SmoothDamp(transform.position, targetPosition,ref velocity, SmoothTime);
            transform.position = smoothedPosition;
        }
    }
}
