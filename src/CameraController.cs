using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform personaje;
    private float tamañoCamara;
    private float alturaPantalla;

    // Start is called before the first frame update
    void Start()
    {
        tamañoCamara = Camera.main.orthographicSize;
        alturaPantalla = tamañoCamara * 2;
    }

    // Update is called once per frame
    void Update()
    {
        CalcularPosicionCamara();
    }

    void CalcularPosicionCamara()
    {
        // The camera moves in whole-screen steps. With size 5 the screen height is 10, so player y
        // 23 gives x 2 and camera y 25.
        int x = (int) (personaje.position.y / alturaPantalla);
        float y = x * alturaPantalla + tamañoCamara;

        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }
}
