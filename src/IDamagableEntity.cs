/*
 * Contract for anything that can lose health and be knocked back by a vector.
 */
using UnityEngine;

public interface IDamagableEntity {
    void TakeDamage(float amount);
    void PushBack(Vector2 direction);
}
