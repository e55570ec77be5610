/*
 * An empty Unity component that declares no fields, methods or behaviour.
 */
using UnityEngine;

namespace E
{
    public class GraphStock : MonoBehaviour
    {
    }
}
