using UnityEngine;
using System.Collections.Generic;

public class LoopBackgroundControl : MonoBehaviour
{
    public static LoopBackgroundControl instance;
    //make a float variable that controls the speed of the movement
    public float moveSpeed = 2F;
    //make a list for our LayerImages that contains the image
    public List<Sprite> listBgSprites;
    public List<SpriteRenderer> listBgImage;
    //to store the size of the images in the XLayerList --width-- height-- depth--
    private Vector3 imageSize;

    public BackgroundLoopType loopType;
    Vector3 startStarMovePos = new Vector3(0, 0, 0);

    void Awake()
    {
        instance = this;
        // Star spawning starts after 2 seconds and then reschedules itself every 0.05 to 0.2
        // seconds for as long as this object lives.
        Invoke("CreateStarMoveEffect", 2);
        try
        {
            imageSize = listBgImage[0].GetComponent<SpriteRenderer>().sprite.bounds.size;
        }
        catch
        {
            // With no sprite, the size falls back to one screen in world units: height is 2 *
            // orthographicSize and width follows the aspect ratio.
            float pixelsPerUnit = Camera.main.pixelHeight / (Camera.main.orthographicSize * 2);
            float screenWidthInUnits = Camera.main.pixelWidth / pixelsPerUnit;
            float screenHeightInUnits = Camera.main.pixelHeight / pixelsPerUnit;
            imageSize = new Vector3(screenWidthInUnits, screenHeightInUnits, 0);
        }
    }

    public void ChangeBackground()
    {
        int spriteIndex = Random.Range(0, listBgSprites.Count);
        for (int i = 0; i < listBgImage.Count; i++)
        {
            listBgImage[i].sprite = listBgSprites[spriteIndex];
        }
    }

    void CreateStarMoveEffect()
    {
        // Random.Range with ints excludes the maximum, so x is a whole number from -4 to 3; stars
        // appear 6 units above the camera.
        startStarMovePos.Set(Random.Range(-4, 4), Camera.main.transform.position.y + 6, 0);
        PoolManager.Spawn<StarMoveEffect>("StarMoveEffect", startStarMovePos, Quaternion.Euler(0, 0, 0));
        {
            float time = Random.Range(0.05f, 0.2f);

            Invoke("CreateStarMoveEffect", time);

        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < listBgImage.Count; i++)
        {
            if (loopType == BackgroundLoopType.VERTICAL)
            {
                // Vertical images scroll down, as LateUpdate wraps them once below the camera.
                listBgImage[i].transform.position -= new Vector3(0, Time.deltaTime * moveSpeed, 0);
            }
            else
            {
                listBgImage[i].transform.position += new Vector3(Time.deltaTime * moveSpeed, 0, 0);
            }

        }
    }

    void LateUpdate()
    {

        // because the parent moves too fast, thats why we need FOR loop 
        for (int i = 0; i < listBgImage.Count; i++)
        {
            if (loopType == BackgroundLoopType.VERTICAL)
            {
                //the position of the layer is lower than the position of camera minus half of the size of the x/y axis of image(because it starts from the center of the image)
                if (listBgImage[i].transform.position.y < Camera.main.transform.position.y - imageSize.y * 3 / 2)
                {
                    listBgImage[i].transform.position = new Vector3(0, GetMaxY(), 0);
                }
            }
            else
            {
                if (listBgImage[i].transform.position.x > Camera.main.transform.position.x + imageSize.x * 3 / 2)
                {
                    listBgImage[i].transform.position = new Vector3(GetMinX(), 0, 0);
                }
            }
        }
    }


    /// <summary>
    /// Starting from the camera x means the result is never right of the camera, then one image
    /// width further left.
    /// </summary>
    float GetMinX()
    {
        float result;
        result = Camera.main.transform.position.x;
        for (int i = 0; i < listBgImage.Count; i++)
        {
            if (listBgImage[i].transform.position.x < result)
            {
                result = listBgImage[i].transform.position.x;
            }
        }

        result = result - imageSize.x;
        return result;
    }



    float GetMaxY()
    {

        // Starting at 0 assumes at least one image sits at or above y = 0.
        float result = 0;
        for (int i = 0; i < listBgImage.Count; i++)
        {
            if (listBgImage[i].transform.position.y > result)
            {
                result = listBgImage[i].transform.position.y;
            }
        }
        result = result + imageSize.y;
        // A 0.001 overlap stops a hairline gap showing between adjacent images.
        result = result - 0.001f;
        return result;
    }
}
