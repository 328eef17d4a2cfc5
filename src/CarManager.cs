/*
 * Builds the cars from the shipped car config and keeps which one is chosen (saved by index)
 * and the colour being tried on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager : Single<CarManager>
{
    private const string STR_CURRENT_CAR = "STR_CURRENT_CAR";

    public List<Car> cars = new List<Car>();

    /// <summary>
    /// The colour picked on the palette, not yet applied.
    /// </summary>
    public Color currentColor;

    private int currentIndex;

    public CarManager()
    {
        CarInfoConfigSheetSerializableSet config = Resources.Load<CarInfoConfigSheetSerializableSet>("CarInfoConfigSheetSerializableSet");
        for (int i = 0; i < config.CarInfoConfigs.Length; i++)
        {
            cars.Add(new Car(config.CarInfoConfigs[i]));
        }
        currentIndex = PreviewLabs.PlayerPrefs.GetInt(STR_CURRENT_CAR, 0);
        currentColor = currentCar.color;
    }

    public Car currentCar
    {
        get
        {
            return cars[currentIndex];
        }
        set
        {
            currentIndex = cars.IndexOf(value);
            PreviewLabs.PlayerPrefs.SetInt(STR_CURRENT_CAR, currentIndex);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public Car GetNextCar()
    {
        currentCar = cars[(currentIndex + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        currentCar = cars[(currentIndex + cars.Count - 1) % cars.Count];
        return currentCar;
    }

    public int UnLockedCarNum()
    {
        int num = 0;
        for (int i = 0; i < cars.Count; i++)
        {
            if (!cars[i].Locked)
            {
                num++;
            }
        }
        return num;
    }
}
