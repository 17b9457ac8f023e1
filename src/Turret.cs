/*
 * Turns toward the mouse, projected onto a horizontal plane through the turret, and spawns a
 * pooled bullet on each left click. Start creates the bullet and explosion pools before any Spawn
 * call.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    public Bullet bulletPrefab;
    public Transform gun;

    private void Start()
    {
        bulletPrefab.CreatePool();
        bulletPrefab.explosionPrefab.CreatePool();
    }

    private void Update()
    {
        var plane = new Plane(Vector3.up, transform.position);
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        float dist;
        // When the ray runs parallel to the plane there is no hit, so the turret neither turns nor
        // fires.
        if (plane.Raycast(ray, out dist))
        {
            var direction = Vector3.Normalize(ray.GetPoint(dist) - transform.position);
            var targetRotation = Quaternion.LookRotation( direction );
            // The factor is 10 × deltaTime; at 60 fps that covers about 0.17 of the remaining
            // angle each frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 10 * Time.deltaTime);

            if (Input.GetMouseButtonDown(0))
            {
                bulletPrefab.Spawn(gun.position, gun.rotation);
            }
        }
    }
}
