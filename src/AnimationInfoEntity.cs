/*
 * Serializable record of one animation: an integer type, a frame interval in deltaTime, and its
 * sprite list, which the parameterized constructor starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimationInfoEntity
{
    public int type;
    public float deltaTime;
    public List<Sprite> animationSprite;
                       
    public AnimationInfoEntity(){}
    
    public AnimationInfoEntity(int type,float deltaTime, int spriteNum = 1) 
    { 
        this.type = type;
        this.deltaTime = deltaTime;
        this.animationSprite = new List<Sprite>();
    }
}
