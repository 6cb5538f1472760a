/*
 * Moves the object left at scrollVelocity units per second once BirdMovement.started is true, but
 * only while it is inside a band around the camera view. When it passes left of the view, it is
 * moved ahead and its child sprite and plants are shown again.
 */
using UnityEngine;

public class scrollScript : MonoBehaviour {

    public float scrollVelocity = 1f;
    public int randomMax;
    private Vector3 pos = Vector3.zero;

    private float randomValue;

    private SpriteRenderer childRenderer;

	// Use this for initialization
	void Start () {
        // Takes the first SpriteRenderer found, which may be this object's own, and keeps it
        // hidden until the first recycle.
        childRenderer = gameObject.GetComponentsInChildren<SpriteRenderer>()[0];
        childRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (BirdMovement.started)
        {
            float posX = Camera.main.WorldToViewportPoint(gameObject.transform.position).x;
            // Viewport x below -0.1 is past the left edge, and objects beyond 1.1 on the right are
            // not moved.
            if (posX < -0.1f)
            {
                initPosition();
            }
            else if (posX < 1.1f)
            {
                scroll();
            }
        }
	}

    void scroll()
    {
        pos = transform.position;
        pos.x -= scrollVelocity * Time.deltaTime;
        transform.position = pos;
    }

    void initPosition()
    {

        pos = transform.position;
        Camera cam = Camera.main;
        // orthographicSize is half the view height, so width is twice the view width. With size 5
        // and aspect 1.5 the jump is 30 units, plus half of an integer from 1 to randomMax-1.
        float height = 4f * cam.orthographicSize;
        float width = height * cam.aspect;
        randomValue = UnityEngine.Random.Range(1, randomMax);
        pos.x += width + randomValue / 2;
        transform.position = pos;
        childRenderer.enabled = true;
        foreach (PlantScript plant in GetComponentsInChildren<PlantScript>())
        {
            plant.addPlantToPipe(plant.transform.parent.gameObject, plant.name, 0);
            plant.show();
        }
    }


}
