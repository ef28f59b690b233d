/*
 * Scrolls a looping background behind a camera moving right. Two grass strips leapfrog each other.
 * Clouds and mountains that fall off the left edge are moved back in on the right. Plants are
 * spawned from a pool at fixed spacings. Start measures the view and the sprite sizes that every
 * Update step reads, and each layer keeps its own round-robin index into its array.
 */
using UnityEngine;

namespace TalroDor.GeometryJump {
    public class BGManager : MonoBehaviorHelper
    {
        public SpriteRenderer grassSR;

        public Transform[] grasses;
        public Transform[] clouds;
        public Transform[] mountains;


        /// <summary>
        /// Holds the x spacing between spawns for each plant kind; its length sets how many plant
        /// kinds ScrollPlant handles.
        /// </summary>
        public int[] plantInitX;
        private int curGrassIndex;
        private int curCloudIndex;
        private int curMountainIndex;
        private int[] curPlantX;

        private float height;
        private float width;
        private float[] mountainSize;

        private float plantPosY;

        void Awake ()
        {
        }

        void Start ()
        {
            // View height is twice the orthographic size, and width follows from the aspect; for
            // example, size 5 and aspect 1.5 give a view 10 high and 15 wide.
            height = cam.orthographicSize * 2;
            width = height * cam.aspect;

            ResetGrassPos();

            // Index 1 is the strip placed ahead at x 22.5, so the first swap happens once the
            // camera passes it.
            curGrassIndex = 1;
            curCloudIndex = 0;
            curMountainIndex = 0;

            curPlantX = new int[plantInitX.Length];
            for(int i = 0;i < curPlantX.Length;i++)
            {
                curPlantX[i] = 1;
            }
            mountainSize = new float[mountains.Length];
            for(int i = 0;i < mountains.Length;i++)
            {
                mountainSize[i] = mountains[i].GetComponent<SpriteRenderer>().bounds.size.x;
            }

            // This is the grass top in world y, since ResetGrassPos puts the grass bottom at
            // -orthographicSize.
            plantPosY = grassSR.bounds.size.y - cam.orthographicSize;
        }

        void Update()
        {
            ScrollGrass();
            ScrollCloud();
            ScrollMountain();
            ScrollPlant();
        }

        void ResetGrassPos()
        {
            float grassHeight = grassSR.bounds.size.y/2;
            float pos = grassHeight - height/2;
            grasses[0].transform.position = new Vector3(0,pos,0);
            grasses[1].transform.position = new Vector3(22.5f,pos,0);
        }

        void ScrollGrass()
        {
            if(cam.transform.position.x > grasses[curGrassIndex].position.x)
            {
                // Strips sit 22.5 apart: with strip 0 at 0 and strip 1 at 22.5, passing 22.5 moves
                // strip 0 to 45, 22.5 ahead again.
                curGrassIndex = (curGrassIndex+1)%grasses.Length;
                grasses[curGrassIndex].position = grasses[curGrassIndex].position + Vector3.right*45f;
            }
        }

        void ScrollCloud()
        {
            // A cloud is recycled once it is more than half a view plus 2.5 left of the camera. It
            // is placed just past the right edge at a random height, and the next cloud is checked
            // on later frames.
            if(cam.transform.position.x - clouds[curCloudIndex].position.x > width/2 + 2.5f)
            {
                float y = Random.Range(8.5f,14.5f);
                float x = cam.transform.position.x + width/2 + 2.5f + Random.Range(0f,1f);
                clouds[curCloudIndex].position = new Vector3(x,y,0);
                curCloudIndex = (curCloudIndex+1)%clouds.Length;
            }
        }

        void ScrollMountain()
        {
            if(cam.transform.position.x - mountains[curMountainIndex].position.x > width/2 + mountainSize[curMountainIndex]/2)
            {
                // The new center is the right edge of the mountain two slots on in the array, plus
                // a random gap of up to half the moved mountain's width.
                float x = mountains[(curMountainIndex+2)%mountains.Length].position.x + mountainSize[(curMountainIndex+2)%mountains.Length]/2 + Random.Range( 0f ,  mountainSize[curMountainIndex]/2);
                mountains[curMountainIndex].position = new Vector3(x,mountains[curMountainIndex].position.y,0);
                curMountainIndex = (curMountainIndex+1)%mountains.Length;
            }
        }

        void ScrollPlant()
        {
            for(int i = 0;i < plantInitX.Length;i++)
            {
                // A kind spawns when the camera passes its next x, which then moves on by that
                // kind's spacing; spacing 7 from the start of 1 gives spawns at 8, 15 and 22.
                if(cam.transform.position.x > curPlantX[i])
                {
                    curPlantX[i] += plantInitX[i];

                    // Kind 0 draws from pool 0 and every other kind from pool 1.
                    GameObject plant = PoolManager.instance.Get(i==0?0:1);
                    plant.transform.position = new Vector3(curPlantX[i],plantPosY,0);
                    // Sorting order is i-2, except 1 when i is 2, so kinds 0, 1, 2 and 3 get -2,
                    // -1, 1 and 1.
                    plant.GetComponentInChildren<SpriteRenderer>().sortingOrder = i-2 == 0?1:i-2;
                    plant.SetActive(true);
                }
            }
        }
    }

}
