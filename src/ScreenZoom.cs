/*
 * Jitters the camera along its local z axis by a random, decaying amount after Zoom is called,
 * then puts it back at a saved position.
 */
using UnityEngine;

public class ScreenZoom : MonoBehaviour {
  
  private Camera camera;
  private Vector3 cameraPos;
  private float zoom;

  public float ZoomAmount = 0.25f;
  public float DecreaseFactor = 1.0f;

	void Awake()
  {
    camera = GetComponent<Camera>();
    if(camera == null)
    {
      Debug.Log("CameraZoom: Unable to find 'Camera' component attached to GameObject.");
    }
	} 

  void Update()
  {
    if(zoom > 0.0f)
    {
      camera.transform.localPosition = new Vector3(0.0f, 0.0f, Random.value * ZoomAmount * zoom) + cameraPos;
      zoom -= Time.deltaTime * DecreaseFactor;
      if(zoom <= 0.0f)
      {
        zoom = 0.0f;
        camera.transform.localPosition = cameraPos;
      }
    }
  }

  public void Zoom(float amount)
  {
    // The rest position is captured only when idle, so calling Zoom mid-effect keeps the first
    // saved position.
    if(zoom <= 0.0f)
    {
      cameraPos = camera.transform.position;
    }
    zoom = amount;
  }
}
