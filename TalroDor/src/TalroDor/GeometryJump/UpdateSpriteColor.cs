/*
 * Every frame copies the camera background colour onto the sprite, converting through Color32 so
 * each channel is rounded to a byte.
 */
using UnityEngine;

namespace TalroDor.GeometryJump
{
    public class UpdateSpriteColor : MonoBehaviorHelper
    {
        public SpriteRenderer image;
        System.Collections.IEnumerator Start()
        {
            while (true)
            {
                var chosenColor = (Color32)this.cam.backgroundColor;
                this.image.color = new Color32(chosenColor.r, chosenColor.g, chosenColor.b, chosenColor.a);
                yield return 0;
            }
        }
    }
}
