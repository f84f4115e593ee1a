/*
 * Counts coins the object drives through: a trigger entered by a collider tagged "coin" adds one
 * to currentcoins and one through GameManager, then destroys that coin object.
 */
using UnityEngine;

public class BikeContoller : MonoBehaviour
{
    private static BikeContoller _instance;
    public static BikeContoller GetInstance
    {
        get
        {
            // The scene search runs only while nothing is cached; a destroyed instance compares
            // equal to null under Unity's equality, so the search runs again.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BikeContoller)) as BikeContoller;
            }
            return _instance;
        }
    }

    public int currentcoins;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("coin"))
        {
            currentcoins += 1;
            GameManager.GetInstance.updateCoins(1);
            Destroy(other.gameObject);
        }
    }
}
