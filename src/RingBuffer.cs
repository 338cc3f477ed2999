/// <summary>
/// Fixed-size ring addressed by an ever-growing count. Push writes at head and never checks
/// readers. Pop(index) reads without removing and returns default once index reaches head.
/// Clear(true) drops the array, after which Push does nothing.
/// </summary>
public class RingBuffer<T>
{
	private T[] data;
	private ulong head;
	private ulong size;

	public RingBuffer(ulong size)
	{
		head = 0;
		this.size = FixLength(size);
		data = new T[this.size];
	}

	/// <summary>
	/// Always returns a power of two, at least 2, so masking with size-1 wraps indexes; 5 gives 8,
	/// and 256 stays 256.
	/// </summary>
	private ulong FixLength(ulong length)
	{
		int n = 2;
		ulong nl = 2;

		while (nl < length)
		{
			nl = (ulong)(2 << n);
			n++;
		}

		return nl;
	}
	
	public void Clear(bool real)
	{
		head = 0;
		
		if (real)
		{
			size = FixLength(size);
			data = null;
		}
	}

	public void Push(T t)
	{
		if (data != null)
		{
			data[head & (size - 1)] = t;
			head++;
		}
	}

	public T Pop(ulong index)
	{
		if (index >= head || data == null)
		{
			return default(T);
		}
		
		return data[index & (size - 1)];
	}

	public ulong Head
	{
		get { return head; }
	}

	public ulong Size
	{
		get { return size; }
	}

	public T[] RawData
	{
		get { return data; }
	}
}
