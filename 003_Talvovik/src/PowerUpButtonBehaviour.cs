/*
 * Drives one power-up button identified by PowerUpName. Releasing the button tries to activate the
 * power-up through the PowerUpManager, and its Activate and Deactivate events swap the button
 * between the base and highlighted material sets. Update shows the fast-reload coin price while
 * the power-up cools down. SetPowerUp must run before input or Update, because it supplies the
 * power-up and the manager that the other methods read.
 */
using UnityEngine;
using BrareRix.Classes;
using BrareRix.Systems;

public class PowerUpButtonBehaviour : MonoBehaviour 
{
	public string PowerUpName;
    public GameObject GamePlay;
    PowerUp powerUp;
    PowerUpManager powerUpManager;
    public Texture2D botonPulsado;
    public Texture2D botonNoPulsado;
    public Texture2D botonSeleccionado;
    public Material materialSelected;
    public Material materialCooldown;
    public Material[] materialsBase;
    public Material[] materialsAlt;

    //Cooldown Slider
    public GameObject slider;
    public GameObject frontImage;
    /// <summary>
    /// pointA is the cooldown bar's starting height and pointB its end height. distance is their
    /// difference; for example, pointA 0.5 and pointB -0.5 give 1.
    /// </summary>
    public float pointA;
    public float pointB = -0.5f;
    public float distance;
    public float slidePosition;

    GameObject messageObject;

    void Start()
    {
        botonNoPulsado = TextureManager.GetTexture("GameScreen/Buttons/gameButtonPowerUpBase");
        botonPulsado = TextureManager.GetTexture("GameScreen/Buttons/gameButtonPowerUpBaseAni3");
        botonSeleccionado = TextureManager.GetTexture("GameScreen/Buttons/gameButtonPowerUpBaseAni2");

        materialSelected = (Material)Resources.Load("Textures/ClassicSkin/Common/GameScreen/Buttons/Materials/gameButtonPowerUpBaseluz");
        materialCooldown = (Material)Resources.Load("Textures/ClassicSkin/Common/GameScreen/Buttons/Materials/gameButtonPowerUpBaseCD");

        // Unity's renderer.materials returns a copy of the array, so replacing slot 2 in
        // materialsAlt leaves materialsBase unchanged. This requires the renderer to have at least
        // three materials.
        materialsBase = renderer.materials;
        materialsAlt = renderer.materials;
        materialsAlt[2] = materialSelected;

        distance = pointA - pointB;
        slidePosition = pointA;

        transform.FindChild("CoinsFastReload").FindChild("CoinsTextShadow").GetComponent<TextMesh>().text = GalviliaPurchase.ConsumableDict["FastReload"].ToString();

        slider.SetActiveRecursively(false);
        frontImage.SetActiveRecursively(false);
	}

    void Update()
    {
        // The coin price appears only during a cooldown after the effect has ended, and it is
        // hidden once the cooldown reaches 0.
        if (powerUpManager.GetPowerUpByName(PowerUpName).actualCoolDown > 0)
        {
            if (powerUpManager.GetPowerUpByName(PowerUpName).actualDuration <= 0 && !powerUpManager.GetPowerUpByName(PowerUpName).isActive)
            {
                if (!slider.active)
                {
                    slider.SetActiveRecursively(true);
                }
                if (!frontImage.active)
                {
                    frontImage.SetActiveRecursively(true);
                }

                if (!transform.FindChild("CoinsFastReload").gameObject.active)
                {
                    transform.FindChild("CoinsFastReload").gameObject.SetActiveRecursively(true);
                }
            }
        }
        else
        {
            if (transform.FindChild("CoinsFastReload").gameObject.active)
            {
                transform.FindChild("CoinsFastReload").gameObject.SetActiveRecursively(false);
            }
        }
    }

	void OnEnable()
	{
		GetComponent<InputBehaviour>().onDown += OnDown;
        GetComponent<InputBehaviour>().onUp += OnUp;

        // powerUp is null until SetPowerUp runs, which adds the first subscription; this block
        // re-adds the subscriptions on later enables.
        if(powerUp != null)
        {
            powerUp.onPowerUpActivated += Activate;
            powerUp.onPowerUpDeactivated += Deactivate;
        }
    }
	
	void OnDisable()
	{
		GetComponent<InputBehaviour>().onDown -= OnDown;
        GetComponent<InputBehaviour>().onUp -= OnUp;

        if (powerUp != null)
        {
            powerUp.onPowerUpActivated -= Activate;
            powerUp.onPowerUpDeactivated -= Deactivate;
        }
    }

    public void OnDown(int i)
    {
        // The pressed look and sound appear only when the power-up is ready; during a cooldown a
        // press changes nothing.
        if (powerUpManager.GetPowerUpByName(PowerUpName).actualCoolDown <= 0)
        {
            renderer.materials[0].mainTexture = botonPulsado;
            GetComponent<SoundPlayer>().PlayOneSound();
        }
    }

    public void OnUp(int i)
    {
        // Activation happens on release, not on press. On failure, the base texture returns unless
        // the power-up is already active.
        if (powerUpManager.ActivatePowerUp(PowerUpName))
        {
            renderer.materials[0].mainTexture = botonSeleccionado;
            renderer.materials = materialsAlt;
        }
        else
        {
            if (!powerUp.isActive)
            {
                renderer.materials[0].mainTexture = botonNoPulsado;
            }
        }
    }

    public void SetPowerUp(PowerUp power)
    {
        powerUp = power;
        powerUp.onPowerUpActivated += Activate;
        powerUp.onPowerUpDeactivated += Deactivate;
        powerUpManager = GamePlay.GetComponent<InitBrareRixScript>().manager.GetPowerUpManager();
    }

    public void SetPowerUpButtonGraphics(float calculatedTime)
    {
        if (powerUpManager.GetPowerUpByName(PowerUpName).actualCoolDown <= 0)
        {
            // The alpha of material 1 marks readiness: 1 when the power-up is ready and 0.4 while
            // it cools down.
            renderer.materials[1].color = new Color(renderer.materials[1].color.r, renderer.materials[1].color.g, renderer.materials[1].color.b, 1f);

            slidePosition = pointA;
            slider.SetActiveRecursively(false);
            frontImage.SetActiveRecursively(false);
        }
        else
        {
            renderer.materials[1].color = new Color(renderer.materials[1].color.r, renderer.materials[1].color.g, renderer.materials[1].color.b, 0.4f);

            // The bar moves by distance/calculatedTime per second. For example, distance 1 and
            // calculatedTime 10 move it 0.1 per second, so it goes from pointA to pointB in 10
            // seconds.
            slidePosition -= Time.deltaTime * (distance / calculatedTime);
            slider.transform.localPosition = new Vector3(slider.transform.localPosition.x, slidePosition, slider.transform.localPosition.z);
        }
    }

    public void Activate()
    {
        renderer.materials[0].mainTexture = botonSeleccionado;

        if (powerUp.actualDuration > 0)
        {
            // Timed self-destruction is turned off, so the duration message stays until Deactivate
            // removes it. The message is placed one unit closer on z.
            messageObject = GameObject.Find("MessageManager").GetComponent<UIMessageManager>().CreateMessage("MessageDuration", string.Empty, powerUp.actualDuration + 1, true, transform.position + new Vector3(0, 0, -1));
            messageObject.GetComponent<UIMessageGalviLia>().SetDestroyForTime(false);
        }
    }

    public void Deactivate()
    {
        if (messageObject != null)
        {
            messageObject.GetComponent<UIMessageGalviLia>().DestroyMessage();
            messageObject = null;
        }
        renderer.materials[0].mainTexture = botonNoPulsado;
        renderer.materials = materialsBase;
    }

    public bool TryFastReload()
    {
        Hero hero = GamePlay.GetComponent<InitBrareRixScript>().manager.GetHero();

        // Coins are deducted only when the hero has at least the FastReload price; for example, 12
        // coins at a price of 5 leaves 7. Otherwise nothing changes and the method returns false.
        if (hero.GetCoins() >= GalviliaPurchase.ConsumableDict["FastReload"])
        {
            hero.ChangeCoins(-1 * GalviliaPurchase.ConsumableDict["FastReload"]);
            powerUpManager.GetPowerUpByName(PowerUpName).FastReload();
            return true;
        }
        else
        {
            return false;
        }
    }
}
