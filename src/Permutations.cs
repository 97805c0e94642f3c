/*
 * Builds every ordering of a list by backtracking: one shared array holds the permutation being
 * built, a flag array marks elements already placed, and each complete permutation is copied into
 * the results.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Generate all permutacions
/// </summary>
class Permutations
{
    /// <summary>
    /// n elements give n! lists; for [A, B, C] the order is ABC, ACB, BAC and so on, and duplicate
    /// inputs yield repeated lists because elements are tracked by index.
    /// </summary>
    internal static List<List<T>> Generate<T>(List<T> elements)
    {
        T[] permutation = new T[elements.Count];
        bool[] selectedBeforePosition = new bool[elements.Count];
        List<List<T>> results = new List<List<T>>();
        PermuteElements<T>(elements, selectedBeforePosition, permutation, results, 0);
        return results;
    }

    internal static void PermuteElements<T>(List<T> elements, bool[] inSelection, T[] currentPermutation, List<List<T>> results, int nextPosition)
    {
        //Is Complete
        if (nextPosition == elements.Count)
        {
            // Copies the array, since it is overwritten by later branches.
            results.Add(currentPermutation.ToList());
            return;
        }
        //Generate
        for (int i = 0; i < elements.Count; i++)
        {
            if (!inSelection[i])
            {
                inSelection[i] = true;
                currentPermutation[nextPosition] = elements[i];
                PermuteElements<T>(elements, inSelection, currentPermutation, results, nextPosition + 1);
                // Clearing the flag undoes the choice so the element can fill this position in
                // later branches.
                inSelection[i] = false;
            }
        }
    }

}
