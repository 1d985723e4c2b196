// Stand-in for the Google Play Games achievements service: prints each achievement it is given.
using UnityEngine;

public class GPGS : MonoBehaviour
{
    public void Achievement(string id)
    {
        System.Console.WriteLine("achievement " + id);
    }
}
