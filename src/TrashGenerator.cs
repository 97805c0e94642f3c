/*
 * While isActive is set, spawns batches of trash objects over and over: Update starts a coroutine
 * whenever none is running, and the coroutine spawns a batch, then waits a random time before
 * clearing its flag.
 */
using UnityEngine;

public class TrashGenerator : MonoBehaviour
{
    public int elementsToGenerate;

    public float minGenerateTime;

    public float maxGenerateTime;

    public GameObject[] trashElements;

    public bool isActive = false;

    public float maxRadio = 220;

    bool crRunning = false;

    public void Update()
    {
        // The crRunning flag keeps to one coroutine at a time, which sets the spacing between
        // batches.
        if (crRunning == false && isActive == true)
            StartCoroutine("RandomTrash");
    }

    System.Collections.IEnumerator RandomTrash()
    {
        crRunning = true;
        GenerateTrash();
        //timer
        GetRandomWaitingTime();
        yield return new WaitForSeconds(GetRandomWaitingTime());
        crRunning = false;
    }

    float GetRandomWaitingTime()
    {
        return Random.Range(minGenerateTime, maxGenerateTime);
    }

    void GenerateTrash()
    {
        //Shuffle
        Shuffle.ShuffleElements(trashElements);
        //Generate
        for (int i = 0; i < elementsToGenerate;i++)
        {
            GameObject g = Instantiate(trashElements[i], this.transform.position, this.transform.rotation);
            g.transform.SetParent(this.transform);
            // The scale is reset to 1 after parenting.
            g.transform.localScale = new Vector3(1, 1, 1);
            //random position
            g.transform.localPosition = GetRandomPosition();
        }
    }

    Vector2 GetRandomPosition()
    {
        // Positions fall in a square centred on the generator; with the default 220, each axis
        // ranges from -220 to 220.
        return new Vector2(GetRandomRadio(),GetRandomRadio());
    }

    float GetRandomRadio()
    {
        return Random.Range(-1 * maxRadio, maxRadio);
    }

}
