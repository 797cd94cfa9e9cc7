using UnityEngine;

public partial class StoreController : MonoBehaviour
{
    private void Start()
    {
        StoreService.Instance.pBuyWheelsFinished += PBuyWheelsFinished;

        SelectCar();
    }

    private void OnDestroy()
    {
        StoreService.Instance.pBuyWheelsFinished -= PBuyWheelsFinished;
    }

    private void SelectCar()
    {
        var cars = _showroom.GetComponentsInChildren<StoreCarSelector>();

        foreach (var car in cars)
        {
            car.pSelectCarAction += () =>
            {
                DeselectCars(car);
                car.SelectCar();
            };

            car.pCarEventAction += () =>
            {
                DeselectCars(car);
                car.SelectCar();
            };
        }
    }

    private void DeselectCars(StoreCarSelector currentCar)
    {
        var cars = _showroom.GetComponentsInChildren<StoreCarSelector>();

        foreach (var car in cars)
        {
            if (car != currentCar)
            {
                car.DeselectCar();
            }
        }
    }

    private static void PBuyWheelsFinished(BuyWheelsResponseData responseData)
    {
        if (responseData.data.result || responseData.httpStatus == 10)
        {
#if UNITY_IOS
            IOSMessage.Create(Strings.SUCCESS_PURCHASE_HEADER, Strings.SUCCESS_PURCHASE_BODY);
#elif UNITY_ANDROID
            var popup = AndroidDialog.Create(Strings.SUCCESS_PURCHASE_HEADER, Strings.SUCCESS_PURCHASE_BODY,
                Strings.OK, string.Empty, string.Empty,
                dialog =>
                {
                });
#endif
            
            return;
        }

        switch (responseData.httpStatus)
        {
            case 4:
#if UNITY_IOS
            IOSMessage.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.INVALID_TOKEN);
#elif UNITY_ANDROID
                AndroidDialog.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.INVALID_TOKEN,
                    Strings.OK, string.Empty, string.Empty, null);
#endif
                break;
            case 2:
#if UNITY_IOS
            IOSMessage.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.NOT_ENOUGH_PRODUCT);
#elif UNITY_ANDROID
                AndroidDialog.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.NOT_ENOUGH_PRODUCT,
                    Strings.OK, string.Empty, string.Empty, null);
#endif
                break;
            case 6:
#if UNITY_IOS
            IOSMessage.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.NOT_FOUND);
#elif UNITY_ANDROID
                AndroidDialog.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.NOT_FOUND,
                    Strings.OK, string.Empty, string.Empty, null);
#endif
                break;
            default:
#if UNITY_IOS
            IOSMessage.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.FAIL_PURCHASE);
#elif UNITY_ANDROID
                AndroidDialog.Create(Strings.UNSUCCESS_PURCHASE_HEADER, Strings.FAIL_PURCHASE,
                    Strings.OK, string.Empty, string.Empty, null);
#endif
                break;
        }

    }
}
