using UnityEngine;
using UnityEngine.Events;

public class DayTimeController : MonoBehaviour {

    public static DayTimeController self;

    public float dayLength;
    public float nightLength;
    float delta;
    private float sunrise;
    private float sunset;

    public float time;

    [SerializeField]
    protected UnityEvent onSunrise;

    [SerializeField]
    protected UnityEvent onSunset;

    public UnityEvent OnSunrise
    {
        get
        {
            return onSunrise ?? (onSunrise = new UnityEvent());
        }
    }

    public UnityEvent OnSunset
    {
        get
        {
            return onSunset ?? (onSunset = new UnityEvent());
        }
    }

    bool sunriseRaised;
    bool sunsetRaised;

    void Awake()
    {
        self = this;

        // Fraction of one full cycle that passes per second.
        delta = 1f / (dayLength + nightLength);

        // The day is centred on 0.25 of the cycle. For day 60 and night 40, delta is 0.01, half is
        // 0.05, sunrise wraps from -0.05 to 0.95 and sunset is 0.55.
        var half = (dayLength - nightLength) * delta *  0.25f;

        sunrise = -half;
        sunset = 0.5f + half;

        if (sunrise < 0)
        {
            sunrise++;
        }
    }

    void Update()
    {
        time += delta * Time.deltaTime;

        // Each flag lets its event fire once per cycle; both reset when time wraps past 1.
        if (!sunriseRaised && time > sunrise)
        {
            OnSunrise.Invoke();
            sunriseRaised = true;
        }

        if (!sunsetRaised && time > sunset)
        {
            OnSunset.Invoke();
            sunsetRaised = true;
        }

        if (time > 1)
        {
            time -= 1;
            sunriseRaised = false;
            sunsetRaised = false;
        }
    }

    void Skip()
    {
        // Placed just before sunrise so the next Update raises OnSunrise; a night that wraps past 1
        // is left as the wrap would leave it.
        if (sunrise < sunset && time > sunset) sunriseRaised = sunsetRaised = false;
        time = sunrise - 0.0001f;
    }

	public bool SkipNight(float intime) {
		// A night longer than the day wraps past 1, so it lies after sunset or before sunrise.
		if(sunset < sunrise ? time > sunset && time < sunrise : time > sunset || time < sunrise){

			// Skip is called by name after intime seconds.
			Invoke("Skip", intime);
			return true;
		}

		return false;
	}
}
