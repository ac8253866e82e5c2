using UnityEngine;

public class Floater : MonoBehaviour
{
    private int maximumHeight = 30;
    private int minimumHeight = 4;
    private int direction = 1;
    private int speed = 5;

    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so this gives -1 or 0, and 0 becomes 1.
        direction = Random.Range(-1, 1);
        if(direction == 0)  {
            direction = 1;
        }

        // Speed is 2 to 6 units per second; the upper bound 7 is excluded.
        speed = Random.Range(2, 7);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(0, speed * direction * Time.deltaTime, 0));
        // Reverses only after crossing the limit, so the object can overshoot 30 or 4 by one
        // frame's step.
        if(transform.localPosition.y > maximumHeight) {
            direction = -1;
        }
        else if(transform.localPosition.y < minimumHeight) {
            direction = 1;
        }
    }
}
