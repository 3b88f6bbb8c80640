/*
 * Stand-in for the serial port's modem lines (DTR/RTS), for the LED driver board's stand-in.
 * An LD_PRELOAD library: a pseudo terminal has no modem lines, so ioctl TIOCMGET/TIOCMSET
 * fails there with ENOTTY and Mono's SerialPort.Open fails. Where that happens, it reports
 * success (TIOCMGET: DTR and RTS set). Every other ioctl goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl( int fd, unsigned long request, ... )
{
	static int (*real_ioctl)( int, unsigned long, void * );
	va_list args;
	void *arg;
	int result;

	va_start( args, request );
	arg = va_arg( args, void * );
	va_end( args );
	if( real_ioctl == NULL ) {
		real_ioctl = dlsym( RTLD_NEXT, "ioctl" );
	}
	result = real_ioctl( fd, request, arg );
	if( result == -1 && errno == ENOTTY && ( request == TIOCMGET || request == TIOCMSET ) ) {
		//モデム線なし: DTR/RTS が立っていることにする
		if( request == TIOCMGET ) {
			*(int *)arg = TIOCM_DTR | TIOCM_RTS;
		}
		return 0;
	}
	return result;
}
