/*
 * Shuffles an array in place by swapping each slot with a random slot at or after it.
 */
using UnityEngine;

public class Shuffle
{
    public static void ShuffleElements<T>(T[] objects)
    {
        for (var i = 0; i < objects.Length; i++)
        {
            var tmp = objects[i];
            // The integer Range excludes its maximum, so r runs from i to Length minus 1.
            var r = Random.Range(i, objects.Length);
            objects[i] = objects[r];
            objects[r] = tmp;
        }
    }
}
