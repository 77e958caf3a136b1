namespace server
{
    /* Datos de ubicación del puesto de trabajo que acompañan el registro de la licencia.
     */
    public class LicenseObject
    {
        private string country_name = "";
        private string region = "";

        public string Ip_global { get; set; } = "";

        public string getCountry_name()
        {
            return country_name;
        }

        public void setCountry_name(string country_name)
        {
            this.country_name = country_name;
        }

        public string getRegion()
        {
            return region;
        }

        public void setRegion(string region)
        {
            this.region = region;
        }
    }
}
