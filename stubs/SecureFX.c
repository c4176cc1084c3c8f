/* Stand-in for the external file-transfer client: prints each argument it received on a line of
 * its own, then stays running for 60 seconds, as the client's window would. */
#include <stdio.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    for (int i = 1; i < argc; i++)
    {
        printf("%s\n", argv[i]);
    }
    fflush(stdout);
    sleep(60);
    return 0;
}
