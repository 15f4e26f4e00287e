using UnityEngine;

[CreateAssetMenu(fileName = "Atributtes", menuName = "ScriptableObjects/New EnemyMelee")]
public class EnemyObject : ScriptableObject
{
    public string nameEnemy; //Nome do inimigo
    public float health; //Vida do inimigo
    public float speed; //Velocidade do inimigo
    public int initialDirection; //Direção inicial do inimigo
    public float attackDamage; //Dano de ataque do inimigo
    public float armor; //Defesa do inimigo
    public float dodgePercentage; //Porcentagem de desvio do inimigo
    public bool isMortal; //Se o inimigo é mortal
    public bool transformed; //Se o inimigo é transformado
    public GameObject damageNumberTextPrefab; //Prefab do texto de dano
    public RuntimeAnimatorController animatorController; //Controlador de animação do inimigo
    public LayerMask layer; //Camada do inimigo
}
