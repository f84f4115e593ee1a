using UnityEngine;

public class PowerUpScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // The tag comparison is exact and case-sensitive.
        if (other.gameObject.tag == "player")
        {
            // Each pickup adds 0.2 of fill, so 0.5 becomes 0.7. The pickup is destroyed, so it
            // counts once.
            GameContol.Insatnce.Helthbar.fillAmount = GameContol.Insatnce.Helthbar.fillAmount + 0.2f;
            Destroy(gameObject);
        }
    }
}
