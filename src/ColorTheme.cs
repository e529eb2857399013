namespace WebHtmlEdit
{
    /// <summary>
    /// Represents the visual color theme used to customize the editor UI.
    /// </summary>
    public enum ColorTheme
    {
        /// <summary>
        /// Default neutral UI color theme (Silver).
        /// </summary>
        Silver,

        /// <summary>
        /// Blue-centric UI color theme.
        /// </summary>
        Blue,

        /// <summary>
        /// Green-centric UI color theme.
        /// </summary>
        Green,

        /// <summary>
        /// Maroon-centric UI color theme.
        /// </summary>
        Maroon
    }
}
