namespace DraroVexHandler
{
    // The project's character set; its names are parsed into the VC project's own enum.
    enum Charset
    {
        /// <summary>
        /// Enum.Parse looks up this exact, case-sensitive name, so renaming breaks
        /// FixProjectConfiguration.
        /// </summary>
        unicode,
        mbcs
    }
}
