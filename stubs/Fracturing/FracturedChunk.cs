// Stand-in for FracturedChunk (the fracturing asset): a plain component marking a chunk of a fractured object.
using UnityEngine;

public class FracturedChunk : MonoBehaviour
{
}
