/*
 * Moves a spawned item each frame in a fixed random direction, then, after a random 5 to 15
 * seconds, fades its image out and destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TrashItem : MonoBehaviour
{
    //Time to desapear
    float minLifeTime = 5f;
    float maxLifeTime = 15f;
    //displace
    float maxDisplace = 1;
    float minDisplace = 0.5f;

    //CACHE
    //Image affected on fads
    public Image trashImage;
    //Speed for movement
    private float moveSpeed;
    //LifeTime
    private float lifeTime;
    //Direction
    private Vector2 direction;

    private void Start()
    {
        //get values
        lifeTime = Random.Range(minLifeTime, maxLifeTime);
        // The normalized direction has length 1, so moveSpeed alone sets the step.
        direction = Random.insideUnitCircle.normalized;
        moveSpeed = Random.Range(minDisplace, maxDisplace);
        //start coroutine
        StartCoroutine("DestroyIt");
    }

    IEnumerator DestroyIt()
    {
        yield return new WaitForSeconds(lifeTime);
        //Destroy by fades color
        while(trashImage.color.a > 0)
        {
            Color c = trashImage.color;
            c.a -= 0.1f;
            trashImage.color = c;
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(this.gameObject);
    }

    private void Update()
    {
        Vector2 position = transform.position;
        // The step is applied per frame, between 0.5 and 1 unit.
        position.x += direction.x * moveSpeed;
        position.y += direction.y * moveSpeed;
        transform.position = position;
    }
}
