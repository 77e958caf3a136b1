/// <summary>
/// Static holder: values persist for the whole app run and are shared by every reader.
/// </summary>
public static class LicenseToken
{
    public static string serialKeyLicense;
    public static string orgName;
    public static string emailText;
    public static string tipoActivacion;
    public static string fechaVencimiento;
}
