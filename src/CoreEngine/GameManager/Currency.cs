namespace CoreEngine.GameManager
{
    /// <summary>
    /// A score or currency amount with its ceiling.
    /// </summary>
    [System.Serializable]
    public class Currency
    {
        public int value;
        public int max;

        public Currency(int value, int max)
        {
            this.value = value;
            this.max = max;
        }
    }
}
