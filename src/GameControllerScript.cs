/*
 * Acts as the game controller that other scripts reach through a static field set in Start, and
 * handles the keys for restart, screen shake and quitting. Death is latched by a flag and reloads
 * the current scene after five seconds. Screen shake alternates Shake and ShakeBack through Invoke
 * every 0.02 seconds. Each Shake moves the main camera away from its rest local position and each
 * ShakeBack restores it, with one shared counter limiting the total number of steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControllerScript : MonoBehaviour
{
    /// <summary>
    /// This is null until this controller's Start has run, so callers such as the death-touch
    /// script depend on that order.
    /// </summary>
    public static GameControllerScript shared;

    public GameObject deathParticles;
    public Transform playerTransform;

    public int totalPoint = 0;

    private Transform camTransform;
    /// <summary>
    /// Extra Die calls are ignored while the reload is pending, so only one DeathDelay is
    /// scheduled.
    /// </summary>
    private bool hasDied = false;
    private Vector3 originalPosLocal;

    private int maxShakeCount = 10;

    private int shakeCount = 0;
    public float shakePower = 0.3f;

    // Start is called before the first frame update
    void Start()
    {
        shared = this;

        camTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // This is the rest position that every shake step returns the camera to.
        originalPosLocal = camTransform.localPosition;

        int value = 0;
        value += 1;
        print(value);

        float money = 10;
        float vat = 2;
        print(money * vat);

        bool flip = false;
        if (flip == true)
        {
            flip = true;
        }
        print(flip);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            Die();
        }

        if(Input.GetKeyDown(KeyCode.I))
        {
            ShakeScreen(0.3f, 30);
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            print("Close program!");
            Application.Quit();
        }
    }

    public void Die()
    {
        if(hasDied == false)
        {
            hasDied = true;
            print("To be continued!");
            // Invoke calls DeathDelay by name after five seconds.
            Invoke("DeathDelay", 5);
        }
    }

    private void DeathDelay()
    {
        print("Delayed death");
        int index = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(index);
    }

    public void ShakeScreen(float power = 0.3f, int totalShake = 10)
    {
        shakePower = power;
        maxShakeCount = totalShake;
        
        print("shake it !");
        shakeCount = 0;
        // Because the counter is reset here, a new shake that starts during a running one also
        // restarts the count for any steps already scheduled.
        Invoke("Shake", 0.02f);
    }

    private void ShakeBack()
    {
        // The counter covers both kinds of step, so a totalShake of 30 gives 15 offsets and 15
        // restores before the final reset in Shake.
        if(shakeCount < maxShakeCount)
        {
            shakeCount += 1;
            // Restoring before the next offset keeps each offset relative to the rest position
            // instead of letting offsets add up.
            camTransform.localPosition = originalPosLocal;
            Invoke("Shake", 0.02f);
        }
        else
        {
            camTransform.localPosition = originalPosLocal;
        }
    }

    private void Shake()
    {
        if(shakeCount < maxShakeCount)
        {
            shakeCount += 1;
            // Each axis moves by at most shakePower, which is within 0.3 either way at the
            // default.
            camTransform.localPosition += new Vector3(Random.Range(-shakePower, shakePower), Random.Range(-shakePower, shakePower),
                Random.Range(-shakePower, shakePower));
            Invoke("ShakeBack", 0.02f);
        }
        else
        {
            camTransform.localPosition = originalPosLocal;
        }
    }

    List<int> itemList = new List<int>();
    string itemString = "";

    /// <summary>
    /// The loop appends to the existing itemString, so text from earlier calls stays in front of
    /// the new items.
    /// </summary>
    private void ListToString()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemString = itemString + itemList[i];
        }
        print(itemString);
    }
}
