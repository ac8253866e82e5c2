/*
 * Handles hits on a shootable block: each hit plays a short push-back and a white flash. Once its
 * life drops below zero, it spawns particles, plays a sound, shakes the camera, vibrates, turns
 * off the collider two levels up and hides itself. Start must run before the first hit, since it
 * caches the pool, material, collider and rest position.
 */
using UnityEngine;
using HellTap.PoolKit;
using DG.Tweening;

public class ShootableBlockController : MonoBehaviour
{
    private Pool particlePool;
    public Color originalColor;

    private int blockLife = 1;
    private Material objectMaterial;
    private Collider parentCollider;
    private Vector3 originalPosition;

    // Start is called before the first frame update.
    void Start()
    {
        originalPosition = transform.localPosition;
        particlePool = PoolKit.GetPool("ParticlePool");
        objectMaterial = GetComponent<MeshRenderer>().material;
        parentCollider = transform.parent.parent.GetComponent<Collider>();
    }

    public void DealDamage()
    {
        // Life starts at 1 and breaks only below zero, so the block survives the first hit and
        // breaks on the second.
        blockLife--;

        // Stopping running tweens lets a quick second hit restart the push and flash from the
        // beginning instead of overlapping the first.
        transform.DOKill();
        objectMaterial.DOKill();

        transform.localPosition = new Vector3(originalPosition.x, originalPosition.y, originalPosition.z + 1f);
        transform.DOLocalMove(originalPosition, 0.3f);

        objectMaterial.color = Color.white;
        objectMaterial.DOColor(originalColor, 0.3f);

        if (blockLife < 0)
        {
            particlePool.Spawn("DestructibleObstacleParticles", transform.position, Quaternion.identity);

            AudioPlayer.Instance.playWallDestructionSound();
            parentCollider.enabled = false;

            Camera.main.DOShakePosition(0.2f, 0.3f, 40, 90f, true);
            Camera.main.DOShakeRotation(0.2f, 0.3f, 40, 90f, true);

            HapticFeedbackController.Instance.performLightVibration();

           

            gameObject.SetActive(false);

        }
    }
    
}
