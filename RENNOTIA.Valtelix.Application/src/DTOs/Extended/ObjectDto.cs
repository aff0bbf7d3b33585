namespace RENNOTIA.Valtelix.Application.DTOs.Extended
{
    /// <summary>
    /// One object of the extension database (Gn_Objs): its name, its type and its script text.
    /// </summary>
    public class ObjectDto
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string Data { get; set; }
    }
}
