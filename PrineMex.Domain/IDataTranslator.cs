namespace PrineMex.Domain
{
    /// <summary>
    /// Normalises hardware facts (manufacturer, model, serial, SKU) as scanned into the form that
    /// is stored.
    /// </summary>
    public interface IDataTranslator
    {
        string TranslateManufacturer(string manufacturer);
        string TranslateModel(string model);
        string TranslateSerial(string serial);
        string TranslateSystemSku(string systemSku);
    }
}
