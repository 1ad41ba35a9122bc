using UnityEngine;

/// <summary>
/// Health of a world object. Damage lowers it, and reaching zero calls OnDeath once.
/// </summary>
public class HealthSystem : MonoBehaviour
{
    [Header("Health")]
    public float Health = 100;

    protected bool isDead;

    public enum DamageTypes { Fire, Ice }

    protected virtual void Start()
    {

    }

    /// <summary>
    /// Returns false once the object is dead, so a dead body takes no more damage.
    /// </summary>
    public virtual bool AttemptDamage(float amount)
    {
        if (isDead)
        {
            return false;
        }
        Health -= amount;
        if (Health <= 0)
        {
            isDead = true;
            OnDeath();
        }
        return true;
    }

    public void TakeDamage(float amount, DamageTypes type)
    {
        AttemptDamage(amount);
    }

    public virtual void OnDeath()
    {
        Destroy(gameObject);
    }
}
