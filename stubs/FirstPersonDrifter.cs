// Stand-in for the FirstPersonDrifter player controller of a third-party Unity asset: none of its members is called here, walking is the host's part.
using UnityEngine;

public class FirstPersonDrifter : MonoBehaviour
{
}
