/*
 * Mount points are grouped by numeric band: -1 for its own position, 0 to 10 for body and weapon
 * points, 21 and 22 for the target, 51 for random, 101 to 108 for map-based points and 201 for the
 * skeleton centre. IMountOwner resolves an NMountType to a Transform.
 */
using UnityEngine;

public enum EGMountPoint
{
	mpThisPostion = -1,

	mpFoot = 0,
	mpCenter = 1,
	mpHeader =2,
	mpHand = 3,
	mpForword=4,
	mpChest = 5,
	mpBack = 6,
	mpWeapon = 7,
    mpHouBei = 8  ,

    mpWeaponEdgeR=9,
	mpWeaponEdgeL = 10 ,

	mpTargetPos=21 ,
	mpTargetCenter = 22,

    mpRandPos = 51,

	mpFootByMap=101,
	mpCenterByMap=102,
	mpForwardByMap=103,
	mpHeaderByMap=104,
	mpHandByMap=105,
	mpChestMap=106,
	mpBackMap=107,
	mpWeaponMap=108,


	mpSkeletonCenter=201 ,
}

public enum EGMountRelation
{
	mrWorld,
	mrChild,
}

public interface IMountOwner
{
    //获取挂载位置
    Transform GetMount(NMountType _mt);

}
