/*
 * Base for melee enemies. Awake caches the Rigidbody2D, Start copies stats from an EnemyObject
 * settings asset, and subclasses override Behaviour, which EnemyManager calls each physics step.
 * Damage goes through LifeHandler, which lowers health, spawns a floating number and destroys the
 * enemy at zero or below.
 */
using UnityEngine;


public class EnemyMelee : MonoBehaviour
{

    /// <summary>
    /// Without settings every stat keeps its default of zero, so health is 0 and the first hit
    /// kills.
    /// </summary>
    [SerializeField] private EnemyObject enemySettings;

    protected string nameEnemy;
    protected float health;
    protected float speed;
    protected int initialDirection;
    protected int direction;
    protected float attackDamage;
    protected float armor;
    protected float dodgePercentage;
    protected bool isMortal;
    protected bool transformed;
    protected LayerMask layer;
    protected GameObject damageNumberTextPrefab;
    

    protected Rigidbody2D rbEnemy;

    /// <summary>
    /// Serialized so it shows in the inspector; subclasses compare it with the previous step to
    /// detect when a linecast hit begins.
    /// </summary>
    [SerializeField] protected bool isColliding;

    private TriggerDamage triggerDamage;

    protected virtual void Awake()
    {
        triggerDamage = GetComponent<TriggerDamage>();
        rbEnemy = GetComponent<Rigidbody2D>();
    }
    public virtual void Start()
    {
        GetAtributtes();                
    }

    void GetAtributtes(){
        if (enemySettings != null)
        {
            // The settings name is written to this GameObject's name.
            name = enemySettings.nameEnemy;
            health = enemySettings.health;
            speed = enemySettings.speed;
            initialDirection = enemySettings.initialDirection;
            armor = enemySettings.armor;
            dodgePercentage = enemySettings.dodgePercentage;
            attackDamage = enemySettings.attackDamage;
            isMortal = enemySettings.isMortal;
            transformed = enemySettings.transformed;
            layer = enemySettings.layer;
            // direction starts equal to initialDirection, so subclasses that multiply by both
            // begin with a positive product when it is ±1.
            direction = initialDirection;
            damageNumberTextPrefab = enemySettings.damageNumberTextPrefab;
        }
    }

    /// <summary>
    /// Does nothing by default; subclasses put their per-step logic here.
    /// </summary>
    public virtual void Behaviour(){

    }

    /// <summary>
    /// Virtual so an enemy can ignore damage. For example, health 10 and damage 4 leaves 6 and
    /// shows "-4"; damage 10 leaves 0 and calls Die.
    /// </summary>
    public virtual void LifeHandler(float damage){
        
        ApplyDamage(damage);
        SpawnDamageText(damage);
        if(health <= 0){
            Die();
        }
    }

    private void ApplyDamage(float damage)
    {
        health -= damage;
    }

    private void SpawnDamageText(float damage)
    {
        if (damageNumberTextPrefab != null)
        {
            // The number appears one unit above the enemy's pivot.
            Vector3 spawnPosition = transform.position + new Vector3(0, 1, 0);

            GameObject textInstance = Instantiate(damageNumberTextPrefab, spawnPosition, Quaternion.identity);

            NumberTextDamage textController = textInstance.GetComponent<NumberTextDamage>();

            if (textController != null)
            {
                textController.Initialize("-" + damage.ToString());
            }
        }
    }

    public void Die(){
        // An enemy whose root is named Enemies is destroyed alone; otherwise its whole root
        // hierarchy is destroyed, including any trigger zones grouped with it.
        if (transform.root.name == "Enemies")
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(transform.root.gameObject);
        }
    }

    public bool isTransformed(){
        return transformed;
    }
    
    public float GetAttackDamage(){
        return attackDamage;
    }

    

}
