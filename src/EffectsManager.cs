/*
 * Runs a storm effect around the player. AnimateEffects attaches an invisible sprite sheet and an
 * unlit light to the player's camera, then with 49-in-100 odds starts the storm. A storm loop
 * restarts every lightning object, flashes the sheet and light for about a second, plays thunder,
 * and repeats every 12 to 19 seconds. The sheet and light are shared fields read by AnimateLit, so
 * AnimateEffects must run before a flash can show.
 */
using UnityEngine;
using System.Collections;

public class EffectsManager : MonoBehaviour {
    public static EffectsManager INSTANCE;

    public Transform Rain;
    public Transform[] Lightnings;

    public GameObject SheetReference;
    public GameObject LightReference;

    private GameObject Player;
    private GameObject PlayerCamera;

    private GameObject SheetInstance;
    private GameObject LightInstance;

    private float MaxLight = 4.0f;
    private float MaxAlpha = 50.0f;

    ///////////////////////////////////////////////////////////////////////////////

    public static EffectsManager GetInstance() {
        // Finds the first EffectsManager in the scene on the first call and caches it; the result
        // is null if there is none.
        if (INSTANCE == null) {
            INSTANCE = GameObject.FindObjectOfType<EffectsManager>();
        }
        return INSTANCE;
    }

    ///////////////////////////////////////////////////////////////////////////////

	void Start () {
	
	}
	
	void Update () {
	    
	}

    ////////////////////////////////////////////////////////////////////////////////////

    public void AnimateEffects() {
        Player = GameObject.FindGameObjectWithTag("Player");

        if (Player != null) {
            // Requires a Camera on the player or one of its children.
            PlayerCamera = Player.GetComponentInChildren<Camera>().gameObject;

            SheetInstance = Instantiate(SheetReference, 
                PlayerCamera.transform.position,
                PlayerCamera.transform.rotation) as GameObject;

            SheetInstance.transform.parent = PlayerCamera.transform;
            // Pushes the sheet 2 units along the camera's own forward axis so it sits in front of
            // the view.
            SheetInstance.transform.Translate(Vector3.forward * 2.0f, Space.Self);

            LightInstance = Instantiate(LightReference,
                PlayerCamera.transform.position,
                PlayerCamera.transform.rotation) as GameObject;

            LightInstance.transform.parent = PlayerCamera.transform;

            // Both start invisible and dark, so nothing shows until a flash.
            SheetInstance.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            LightInstance.GetComponent<Light>().intensity = 0.0f;
        }

        // The integer Range returns 0 to 99, so only 51 to 99 pass: 49 in 100.
        if (UnityEngine.Random.Range(0, 100) > 50) {
            AnimateLightning();
            AnimateRain();
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////

    private void AnimateLightning() {
        StartCoroutine("AnimateLightningRoutine");
    }

    IEnumerator AnimateLightningRoutine() {
        while (true) {
            foreach (Transform lightning in Lightnings) {
                // Turning each object off and on restarts whatever it runs on enable.
                lightning.gameObject.SetActive(false);
                lightning.gameObject.SetActive(true);
            }

            if (Player != null) {
                StartCoroutine("AnimateLit");
                SoundManager.GetInstance().Play(SoundManager.Sound.THUNDER);
            }

            // The integer Range excludes 20, so the wait is 12 to 19 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(12, 20));
        }
    }

    IEnumerator AnimateLit() {
        float time = 0.0f;

        // Each step lasts 0.01 to 0.04 seconds until the total passes 1, so about 25 to 100
        // flickers.
        while (time <= 1.0f) {
            float randomTime = UnityEngine.Random.Range(0.01f, 0.04f);
            float randomAlpha = UnityEngine.Random.Range(MaxAlpha / 2.0f, MaxAlpha);

            // Scales from the 0–255 range to Color's 0–1 range.
            randomAlpha /= 255.0f;

            if (SheetInstance != null) {
                SheetInstance.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, randomAlpha);
            }

            if (LightInstance != null) {
                // Follows the alpha within MaxLight, so the intensity runs from about 0.39 to 0.78.
                LightInstance.GetComponent<Light>().intensity = randomAlpha * MaxLight;
            }

            time += randomTime;
            yield return new WaitForSeconds(randomTime);
        }

        // Returns both to invisible and dark after the flash.
        if (SheetInstance != null) {
            SheetInstance.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }

        if (LightInstance != null) {
            LightInstance.GetComponent<Light>().intensity = 0.0f;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////

    private void AnimateRain() {
        if (Player != null) {
            // Follows the player's x and z but keeps the rain's own height.
            Rain.position = new Vector3(Player.transform.position.x, Rain.position.y, Player.transform.position.z);
        }

        Rain.gameObject.SetActive(true);
    }
    
    ////////////////////////////////////////////////////////////////////////////////////
}
