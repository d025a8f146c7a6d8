/*
 * Identity translator: each method returns its argument unchanged, so manufacturer, model, serial
 * and SKU values pass through exactly as scanned.
 */
using PrineMex.Domain;

namespace PrineMex.BL;

public class DummyTranslator : IDataTranslator
{
    public string TranslateManufacturer(string manufacturer)
    {
        return manufacturer;
    }

    public string TranslateModel(string model)
    {
        return model;
    }

    public string TranslateSerial(string serial)
    {
        return serial;
    }

    public string TranslateSystemSku(string systemSku)
    {
        return systemSku;
    }
}
